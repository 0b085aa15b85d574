/// <summary>
/// The cN names map to the first four position labels by value.
/// </summary>
public enum EN_POS_NAMES : int
{
    c1 = 0, //'FILA'
    c2 = 1, //'PIANO'
    c3 = 2, //'SCAFFALE'
    c4 = 3, //'CAMPATA'
    NULL = 4
}
