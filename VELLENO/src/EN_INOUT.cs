/// <summary>
/// NULL comes last at 2, so an unset EN_INOUT is IN, not NULL.
/// </summary>
public enum EN_INOUT
{
	IN,
	OUT,
	NULL
}
