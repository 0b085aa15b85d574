/// <summary>
/// DEFAULT is 0 and so is also the unset value, while NONE comes last at 3.
/// </summary>
public enum EN_VARINI_TYPE
{
    DEFAULT,
    USER,
    DEVMAN,
    NONE
}
