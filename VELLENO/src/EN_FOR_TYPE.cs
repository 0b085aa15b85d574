/// <summary>
/// CEDI and DEP have the same positions as in EN_CLI_TYPE, and CLI takes the slot where that enum
/// has FOR.
/// </summary>
public enum EN_FOR_TYPE
{
    NULL,
    CEDI,
    DEP,
    CLI
}
