/*
 * Fills the versus screen with the player's and the rival's names and levels each time the panel
 * is enabled, then waits two seconds, loads the battle scene and closes itself. The rival data is
 * read from BattleManager.RivalInfo without a null check, so it has to be set before the panel
 * opens.
 */
using System.Collections;
using UnityEngine;

// The versus screen between the battle room and a duel or friend battle: both sides, then the battle scene.
public class UIBattle_PVP_Loading : MonoBehaviour
{
	[SerializeField] UILabel _uiLabelMyName;
	[SerializeField] UILabel _uiLabelMyLevel;
	[SerializeField] UILabel _uiLabelRivalName;
	[SerializeField] UILabel _uiLabelRivalLevel;

	void OnEnable()
	{
		_uiLabelMyName.text = MonoSingleton<UserInfo>.Instance.CharInfo.sName;
		_uiLabelMyLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), MonoSingleton<UserInfo>.Instance.CharInfo.iLevel);
		_uiLabelRivalName.text = MonoSingleton<BattleManager>.Instance.RivalInfo.szName;
		_uiLabelRivalLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), MonoSingleton<BattleManager>.Instance.RivalInfo.iLevel);
		StartCoroutine(EnterBattle());
	}

	IEnumerator EnterBattle()
	{
		// WaitForSeconds counts scaled time, so this wait only ends while Time.timeScale is above
		// zero.
		yield return new WaitForSeconds(2f);
		// The scene change is requested before the panel closes.
		MonoSingleton<SceneManager>.Instance.ChangeScene("BattleScene");
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.BATTLE_PVP_LOADING, true);
	}
}
