/*
 * Pause menu for a battle. Awake sets the return button's caption by stage type and disables the
 * home and map buttons during the adventure tutorial. Play resumes the battle. Home and adventure
 * each ask for confirmation, and their callbacks then record which screen opens first, flag
 * surrender and send the stage-end request that matches the stage type.
 */
using UnityEngine;

public class UIBattle_Stop : MonoBehaviour {
	[SerializeField]
	private UILabel _labelReturn = null;
	[SerializeField]
	private UIButton _btnHome;
	[SerializeField]
	private UIButton _btnMap;

	void Awake()
	{
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP)
			_labelReturn.text = TextTranslation.GetText (T_ID.WORD_PVP_BATTLE);
		else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle)
			_labelReturn.text = TextTranslation.GetText (T_ID.WORD_EXIT);
		else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
			_labelReturn.text = TextTranslation.GetText (T_ID.WORD_INFINITE_TOWER_2LINE);
		else
			_labelReturn.text = TextTranslation.GetText (T_ID.WORD_ADVENTURE_AREA);

		// While the adventure tutorial is open, leaving by either button is blocked.
		if( MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADVENTURE) )
		{
			_btnHome.isEnabled = false;
			_btnMap.isEnabled  = false;
		}
	}

	/// <summary>
	/// Restores the time scale saved in BattleManager, so that value must be stored before pausing.
	/// The replay always goes through the PvP main panel, whatever the stage type.
	/// </summary>
	public void BtnPlay()
	{
		UIManager uiMan = MonoSingleton<UIManager>.Instance;
		uiMan.GetPanel(G_ID.BATTLE_PVP_MAIN).GetComponent<UIBattle_PVP_Main>().RePlay();
		Time.timeScale = MonoSingleton<BattleManager>.Instance.SaveTimeScale;
		MonoSingleton<UIManager>.Instance.ClosePanel( gameObject, true );
	}

	public void BtnGoHome()
	{
		// When IsPlayForceTutorial returns false, only an error box opens and nothing is asked.
		if( MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial( TUTORIAL_ID.ADVENTURE ) == false )
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, 
				TextTranslation.GetText( T_ID.ERR_NOW_TUTORIAL_BATTLE ), 
				null );
			return;
		}

		//대련
		if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP )
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, 
				TextTranslation.GetText(T_ID.MSG_DUEL_GIVE_UP), 
				CallBackGoHome, null );
		}
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle )
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, 
				TextTranslation.GetText(T_ID.ASK_FRIEND_PVP_EXIT), 
				CallBackGoHome, null );
		}
		else
		{
			// Stage types other than PvP and friend battle use a titled give-up prompt.
			MonoSingleton<UIManager>.Instance.OpenMsgBox( TextTranslation.GetText(T_ID.WORD_GIVE_UP_ADVENTURE), 
				TextTranslation.GetText(T_ID.ASK_GIVE_UP_ADVENTURE), 
				CallBackGoHome, null );
		}
	}

	/// <summary>
	/// Mirrors BtnGoHome, differing only in the confirmation callback.
	/// </summary>
	public void BtnGoAdventure()
	{
		if( MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial( TUTORIAL_ID.ADVENTURE ) == false )
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, 
				TextTranslation.GetText( T_ID.ERR_NOW_TUTORIAL_BATTLE ), 
				null );
			return;
		}

		//대련
		if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP )
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, 
				TextTranslation.GetText(T_ID.MSG_DUEL_GIVE_UP), 
				CallBackGoAdventure, null );
		}
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle )
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, 
				TextTranslation.GetText(T_ID.ASK_FRIEND_PVP_EXIT), 
				CallBackGoAdventure, null );
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( TextTranslation.GetText(T_ID.WORD_GIVE_UP_ADVENTURE), 
				TextTranslation.GetText(T_ID.ASK_GIVE_UP_ADVENTURE), 
				CallBackGoAdventure, null );
		}
	}

	public void BtnOpenOption()
	{
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.SYSTEM_OPTION, null );
	}

	public void CallBackGoHome(GameObject obj)
	{
		// Records the lobby as the first screen to open before the end request is sent.
		MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eLobby;
		MonoSingleton<BattleManager>.Instance.IsSurrender = true;

		// Secret stages have their own end request. The tower request carries an extra 0 argument,
		// and all other types fall back to the battle stage request.
		if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP )
			NetBase_Request.Send(R_ID.RequestDuelStageEnd, new object[] { false });
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle )
			NetBase_Request.Send(R_ID.RequestFriendBattleEnd, new object[] { false });
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret )
			NetBase_Request.Send(R_ID.RequestSecretStageEnd, new object[] { false });
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower )
			NetBase_Request.Send(R_ID.RequestTowerStageEnd, new object[] { false, 0 });
		else
			NetBase_Request.Send(R_ID.RequestBattleStageEnd, new object[] { false });
	}

	public void CallBackGoAdventure(GameObject obj)
	{
		// PvP maps to ePvP, friend battle to eFriend and tower to eTower. Every other type, secret
		// stages included, opens the lobby map.
		if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP )
			MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.ePvP;
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle )
			MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eFriend;
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower )
			MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eTower;
		else
			MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eLobbyMap;

		MonoSingleton<BattleManager>.Instance.IsSurrender = true;

		// This dispatch matches the one in CallBackGoHome, so a new stage type needs adding to
		// both.
		if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.ePvP )
			NetBase_Request.Send(R_ID.RequestDuelStageEnd, new object[] { false });
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eFriendBattle )
			NetBase_Request.Send(R_ID.RequestFriendBattleEnd, new object[] { false });
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret )
			NetBase_Request.Send(R_ID.RequestSecretStageEnd, new object[] { false });
		else if( MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower )
			NetBase_Request.Send(R_ID.RequestTowerStageEnd, new object[] { false, 0 });
		else
			NetBase_Request.Send(R_ID.RequestBattleStageEnd, new object[] { false });
	}
}
