/// <summary>
/// Member names match the barcode type codes one to one, so ToEnum can parse them.
/// </summary>
public enum EN_BARCODE_TYPE
{
    NULL,
    BCDOCIN,    //Code 'BCDOCIN'
    BCDOCOUT,   //Code 'BCDOCOUT'
    BCPOS,      //Code 'BCPOS'
    BCPRD,      //Code 'BCPRD'
    UDC,        //Code 'UDC'
    BCPRT       //Code 'BCPRT'
}
