public enum EN_PRD_TYPOLOGY
{
    /// <summary>
    /// Single-letter member names are parsed from text as they stand.
    /// </summary>
    NULL = 0,       //'(NULL)'
    D = 1,       //'(D)'
    N = 2,      //'(N)' 
}
