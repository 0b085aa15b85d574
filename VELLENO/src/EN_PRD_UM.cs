public enum EN_PRD_UM
{
    /// <summary>
    /// No zero member, so default(EN_PRD_UM) is not a named value.
    /// </summary>
    PEZZI = 1,       //'(PEZZI)'
    PESO = 2,       //'(PESO)'
    PESOF = 3,      //'(PESOF)'
    COLLI = 4,      //'(COLLI)'
    MINUTI = 5,      //'(MINUTI)'
    NONE = 6      //'(NONE)' 
}
