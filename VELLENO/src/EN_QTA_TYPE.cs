/// <summary>
/// NULL is the default at 0; EN_PRD_UM gives the same names other numbers, for example COLLI is 2
/// here and 4 there.
/// </summary>
public enum EN_QTA_TYPE
{
    NULL = 0,
    PEZZI = 1,
    COLLI = 2,
    PESO = 3
}
