/// <summary>
/// Reward kinds run from 2 to 7, so 0 and 1 have no name.
/// </summary>
public enum eRewardType
{
	eGem				= 2,
	eGold				= 3,
	eMerc				= 4,
	eItem				= 5,
	ePotion				= 6,
	eHeart				= 7,
}
