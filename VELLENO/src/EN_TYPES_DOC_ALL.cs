/// <summary>
/// Values are implicit from 0, so NULL is the default and ALL is 1, ahead of the specific document
/// kinds.
/// </summary>
public enum EN_TYPES_DOC_ALL
{
    NULL,
    ALL,
    IN_CHECKIN,
    IN_UBI,
    OUT_PREL,
    OUT_PICK,
    LAV
}
