using System.Collections;
using UnityEngine;

/// <summary>
/// Scene object of the lobby level ("MainScene"): opens the lobby when it begins and clears the
/// lobby panels when a battle takes over.
/// </summary>
public class MainScene : SceneBase
{
	void Awake()
	{
		Register("MainScene", PersistenceType.Permanent);
	}

	public override IEnumerator PreLoad()
	{
		// The lobby shows the player's unit, which UnitManager builds for the scenes that use it.
		yield return StartCoroutine(MonoSingleton<UnitManager>.Instance.CreateUnit());

		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY);

		// Reads TempStorage.FirstOpenType a moment later, after the battle result has set it.
		MonoSingleton<UIManager>.Instance.CheckForceOpenUI();
	}

	public override void EndScene()
	{
		MonoSingleton<UIManager>.Instance.AllDeleteUI();

		base.EndScene();
	}
}
