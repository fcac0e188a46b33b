/// <summary>
/// Stage kinds in one byte from 1 to 6, so 0 has no name.
/// </summary>
public enum eStageType : byte
{
	eNormal				= 1,
	eHard				= 2,
	eSecret				= 3,
	ePvP				= 4,
	eInfiniteTower		= 5,
	eFriendBattle		= 6,
}
