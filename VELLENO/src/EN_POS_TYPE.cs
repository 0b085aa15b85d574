/// <summary>
/// Numbers are fixed explicitly and must match the stored codes.
/// </summary>
public enum EN_POS_TYPE
{
    NULL = 0,       //'(NULL)'
    NOSTOCK = 1,    //'(NOSTOCK)'
    PICK = 2,        //'(PICK)'
    STOCK = 3,        //'(STOCK)'
    PICKSTOCK = 4,    //'(PICKSTOCK)'
    LAB = 5           //'(LAB)'
}
