/// <summary>
/// Values are implicit from NULL at 0 to MOVCAU at 21, so adding a member in the middle shifts the
/// number of every later one.
/// </summary>
public enum EN_MOV_STATE
{
	NULL,
	TOCHECKIN,
	CHECKED,
	TOALLOCATE,
	ALLOCATED,
	WAITABB,
	WAITSTK,
	TOSTOCK,
	STOCKED,
	TOPREL,
	PREL,
	INPREL,
	ERRORPREL,
	NOPREL,
	TOPICK,
	PICKED,
	INEXPPICK,
	ERRORPICK,
	EXPPICK,
	INFLAV,
	ERRORPRELNOPICKPOS,
    MOVCAU
}
