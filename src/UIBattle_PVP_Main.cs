/*
 * Shows both sides' names and turns BattleManager.UnitList into two HP bars. It also gates the
 * pause button on a started flag. Play and RePlay set the flag, and Stop clears it. BtnClickOption
 * pauses only while the flag is set and clears it at once, so repeated taps open the stop panel
 * once until RePlay runs.
 */
using UnityEngine;

// Battle HUD of duels and friend battles: both sides' total HP and the pause button.
public class UIBattle_PVP_Main : MonoBehaviour
{
	[SerializeField] UILabel _uiLabelMyName;
	[SerializeField] UILabel _uiLabelRivalName;
	[SerializeField] UISlider _uiSliderMyHP;
	[SerializeField] UISlider _uiSliderRivalHP;
	[SerializeField] GameObject _goStopButton;

	/// <summary>
	/// True while the battle runs and the pause button is allowed to work.
	/// </summary>
	bool _bBattleStart;

	void OnEnable()
	{
		_uiLabelMyName.text = MonoSingleton<UserInfo>.Instance.CharInfo.sName;
		// Without rival info the rival label keeps whatever text it had.
		if (MonoSingleton<BattleManager>.Instance.RivalInfo != null)
			_uiLabelRivalName.text = MonoSingleton<BattleManager>.Instance.RivalInfo.szName;
	}

	public void CheckHP()
	{
		float myHP = 0f, myMax = 0f, rivalHP = 0f, rivalMax = 0f;
		foreach (UnitState unit in MonoSingleton<BattleManager>.Instance.UnitList)
		{
			if (unit.IsAllience)
			{
				// Negative HP counts as 0, so an overkilled unit cannot pull its side below empty.
				// Units at 120 of 200 and -30 of 100 give 120 / 300, a bar at 0.4.
				myHP += Mathf.Max(unit.HP, 0);
				myMax += unit.TotalStatus.iHp;
			}
			else
			{
				rivalHP += Mathf.Max(unit.HP, 0);
				rivalMax += unit.TotalStatus.iHp;
			}
		}
		// A side with no units has a max of 0 and shows an empty bar instead of dividing by zero.
		_uiSliderMyHP.value = myMax > 0f ? myHP / myMax : 0f;
		_uiSliderRivalHP.value = rivalMax > 0f ? rivalHP / rivalMax : 0f;
	}

	public void Play()
	{
		_bBattleStart = true;
	}

	public void Stop()
	{
		_bBattleStart = false;
	}

	// UIBattle_Stop.BtnPlay resumes here after a pause.
	public void RePlay()
	{
		_bBattleStart = true;
	}

	public void SetHideStopButton()
	{
		NGUITools.SetActive(_goStopButton, false);
	}

	// As UIBattle_Main.BtnClickOption: pause and open the stop panel.
	public void BtnClickOption()
	{
		if (!_bBattleStart)
			return;

		_bBattleStart = false;
		// A time scale of 0 stops scaled time for the whole game until something sets it back.
		Time.timeScale = 0f;
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.BATTLE_STOP);
	}
}
