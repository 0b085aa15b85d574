/// <summary>
/// NULL is 0, so an unset value is NULL; CEDI and DEP share positions 1 and 2 with EN_FOR_TYPE.
/// </summary>
public enum EN_CLI_TYPE
{
    NULL,
    CEDI,
    DEP,
    FOR
}
