/// <summary>
/// NULL is 0 and the default; IMP comes last at 5, after ERREXP.
/// </summary>
public enum EN_DOC_STATE_EXT
{
	NULL,
	TOEXP,
	INEXP,
	EXP,
	ERREXP,
    IMP
}
