using MysticTower;
using UnityEngine;

// The end of a duel or friend battle: won or lost, the duel points it moved (none in a friend battle), and back to the lobby.
public class UIBattle_PVP_Result_System : MonoBehaviour
{
	[SerializeField] GameObject _goWin;
	[SerializeField] GameObject _goLose;
	[SerializeField] UITexture _uiTexResult;
	[SerializeField] GameObject _goPoint;
	[SerializeField] UILabel _uiLabelPoint;
	[SerializeField] UILabel _uiLabelTotal;
	[SerializeField] UILabel _uiLabelGrade;

	public void SetWin(bool isWin)
	{
		_goWin.SetActive(isWin);
		_goLose.SetActive(!isWin);
		// BattleScene.PreLoad loads both pictures for these battles.
		_uiTexResult.mainTexture = MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", isWin ? "img_win" : "img_lose");
	}

	// The points the duel moved, the new total and its grade.
	public void Set(int point)
	{
		SCHARDUEL duel = MonoSingleton<UserInfo>.Instance.CharDuelInfo;
		_goPoint.SetActive(true);
		_uiLabelPoint.text = string.Format("{0:+0;-0;0}", point);
		_uiLabelTotal.text = string.Format("{0}{1}", duel.iPoint, TextTranslation.GetText(T_ID.WORD_SCORE));
		DuelGradeInfo grade = DuelGradeTable.GetDuelGrade(duel.iPoint, duel.iRank);
		_uiLabelGrade.text = grade != null ? grade.name : string.Empty;
	}

	public void DisablePoint()
	{
		_goPoint.SetActive(false);
	}

	public void BtnTouch_OK()
	{
		Time.timeScale = 1f;
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.BATTLE_PVP_RESULT_SYSTEM, true);
		MonoSingleton<SceneManager>.Instance.ChangeScene("MainScene");
	}
}
