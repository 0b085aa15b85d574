public enum EN_PRD_TYPE
{
    /// <summary>
    /// Numbers are fixed explicitly and must match the stored codes.
    /// </summary>
    NULL = 0,       //'(NULL)'
    IMB = 1,       //'(IMB)'
    COSTO = 2,      //'(COSTO)'
    PRDGEN = 3, //'(PRDGEN)'                
}
