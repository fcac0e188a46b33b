using UnityEngine;

/// <summary>
/// Scene object of the lobby level ("MainScene"): opens the lobby when it begins and clears the
/// lobby panels when a battle takes over.
/// </summary>
public class MainScene : SceneBase
{
	void Awake()
	{
		persType = PersistenceType.Permanent;
		gameObject.SetActive(false);

		if (!MonoSingleton<SceneManager>.Instance.AddScene("MainScene", this))
		{
			LogManager.LogError("MainScene Add Error");
		}
	}

	public override void BeginScene()
	{
		base.BeginScene();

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
