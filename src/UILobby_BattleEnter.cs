/*
 * Battle entry menu of the lobby. On showing, it advances the battle or tower tutorial, whichever
 * is open. Its buttons open the PvP, infinite tower or lobby panel and then close this menu.
 */
using UnityEngine;

public class UILobby_BattleEnter : MonoBehaviour
{
	public Transform tfBattleBtn;
	public Transform tfTowerBtn;

	void OnEnable()
	{
		// The battle tutorial is checked first, so when both are open only its step is sent.
		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.BATTLE))
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_Battle", SendMessageOptions.DontRequireReceiver);
		else if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.TOWER))
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_Tower", SendMessageOptions.DontRequireReceiver);
	}

	public void BtnTouch_PVP()
	{
		// The next panel opens before this one closes.
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLE_PVP);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLE_ENTER);
	}

	public void BtnTouch_Tower()
	{
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_BATTLE_INFINITE_TOWER);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLE_ENTER);
	}

	public void BtnTouch_Exit()
	{
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLE_ENTER);
	}
}
