/// <summary>
/// Skill priority ranks from eHeal at 1 up to eEnd at 5.
/// </summary>
public enum eSkillPriority
{
	eHeal				= 1,
	eFirstBuff			= 2,
	eDispell			= 3,
	eBuff				= 4,
	eEnd				= 5,
}
