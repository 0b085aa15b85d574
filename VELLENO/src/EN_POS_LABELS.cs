/// <summary>
/// Explicit values run from FILA at 0 to PROF at 5, with NULL at 6, so an unset value is FILA
/// rather than NULL.
/// </summary>
public enum EN_POS_LABELS : int
{
    FILA = 0, 
    PIANO = 1,
    SCAFFALE = 2,
    CAMPATA = 3,
    POSTO = 4,
    PROF = 5,
    NULL = 6
}
