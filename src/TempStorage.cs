/*
 * Holds mutable session values as public fields on one singleton component reached through
 * Instance. On Awake it moves itself under GameManager's ManagerBase when that exists.
 */
using UnityEngine;

public class TempStorage : MonoSingleton<TempStorage> {

	public bool IsBattleStart;
	public eStageType StageType = eStageType.eNormal;
	public eStageType DifficultyType = eStageType.eNormal;
	public bool IsLobby = true;
	public bool IsOpenMonthlyPackage = false;
	public bool IsOpenStarterPackage = false;
	public bool IsCheckForceOpen = false;
	
	public int NormalStageNum = 0;
	public int SecretStageNum = 0;
	public int TowerStageNum = 0;
	public byte DeckIndex = 1;
	
	public AttendInfo cAttendInfo;
	
	public eFirstOpenType FirstOpenType;
	
	public int UserLevel = 0;
	
	/// <summary>
	/// The -1 defaults here and in SelectHelpFriend lie outside any array index range.
	/// </summary>
	public int BattleFriendIndex = -1;
	
	public bool IsFirstMapOpen = true;

	public bool IsAttend = false;
	public int SelectHelpFriend = -1;
	public bool IsHelpMerc = false;
	public bool IsUseHelpMerc = false;

	public int GetPostValue = 0;
	public int GetPostTotalValue = 0;
	
	void Awake()
	{
		// Reading GameManager's Instance can create a GameManager if none exists. When ManagerBase
		// is null, this object stays at the scene root.
		if( MonoSingleton<GameManager>.Instance.ManagerBase != null )
		{
			transform.parent = MonoSingleton<GameManager>.Instance.ManagerBase.transform;
		}
	}
}
