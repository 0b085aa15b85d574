/// <summary>
/// NULL is 0, and the action values run without gaps from TOPICK at 1001 to TOLOAD at 1008.
/// </summary>
public enum EN_DB_ACT
{
    NULL    = 0,
    TOPICK    = 1001,
    TOSTOCK    = 1002,
    TOVENT    = 1003,
    TOCHECKIN = 1004,
    TOALLOCATE = 1005,
    TOSTOCKDIR = 1006,
    TOMARK = 1007,
    TOLOAD = 1008
}
