/// <summary>
/// Item sort keys from eNone at 0, with eEnd at 6 after eEnchant.
/// </summary>
public enum eSortType_Item : int
{
	eNone					= 0,
	eType					= 1,
	eJob					= 2,
	eLevel					= 3,
	eRarity					= 4,
	eEnchant				= 5,
	eEnd					= 6,
}
