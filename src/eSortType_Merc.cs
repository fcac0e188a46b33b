/// <summary>
/// Merc sort keys from eNone at 0, with eEnd at 7 after eGroup.
/// </summary>
public enum eSortType_Merc : int
{
	eNone					= 0,
	eGrade					= 1,
	eRarity					= 2,
	eEnchant				= 3,
	eLevel					= 4,
	eJob					= 5,
	eGroup					= 6,
	eEnd					= 7,
}
