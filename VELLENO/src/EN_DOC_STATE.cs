/// <summary>
/// Values are implicit from 0, so NULL is the default, and inserting a member renumbers every later
/// one.
/// </summary>
public enum EN_DOC_STATE
{
	NULL,
	TOCHECKIN,
	CHECKED,
	TOPICK,
	PICKED,
	TOPREL,
	PREL,
	BACKUP,
	TOLAV,
	LAV,
	TOFILTER
}
