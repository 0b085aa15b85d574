/// <summary>
/// Picking DECREASESTOCK vs ALWAYSAVAILABLE
/// </summary>

public enum EN_MAG_PICKING_MODE
{
    /// <summary>
    /// Value 0 makes DECREASESTOCK the default for an unset field.
    /// </summary>
    DECREASESTOCK = 0, //DEFAULT
    ALWAYSAVAILABLE = 1
}
