/// <summary>
/// First-open targets: eNone is 0 and the rest count 1 to 9 in order.
/// </summary>
public enum eFirstOpenType
{
	eNone,
	eLobby,
	eLobbyMap,
	ePvP,
	eTower,
	eRestart,
    eNextStage,
	eChar,
	eMerc,
    eFriend,
}
