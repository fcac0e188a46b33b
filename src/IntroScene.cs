using System.Collections;
using PROTOCOL;
using UnityEngine;

/// <summary>
/// Scene object of level 0 (named "IntroScene"): starts the application, patches, loads the font,
/// atlas and translations, connects and opens the login panels.
/// </summary>
public class IntroScene : SceneBase
{
	void Awake()
	{
		Register("IntroScene", PersistenceType.Instance);
	}

	public override void BeginScene()
	{
		base.BeginScene();

		MonoSingleton<GameManager>.Instance.StartApplication();

		// NetBase.Start (handlers, server entry) has to run before ConnectToServer.
		MonoSingleton<NetBase>.Instance.enabled = true;
	}

	public override IEnumerator PreLoad()
	{
		// The translation table comes with the patch, so the patch runs first.
		yield return StartCoroutine(MonoSingleton<PatchProcess>.Instance.StartPatch());

		yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Font());
		yield return StartCoroutine(MonoSingleton<UIManager>.Instance.SetAtlasTexture_Coroutine(UIManager.AtlasName.mainui));
		MonoSingleton<UIManager>.Instance.LoadNextLoadingImg(1, null);

		yield return StartCoroutine(MonoSingleton<TableManager>.Instance.TextTranslationTableLoad(true));

		yield return StartCoroutine(MonoSingleton<NetBase>.Instance.ConnectToServer());

		// Failed attempts retry on NetBase itself; the login panel waits for the connection.
		while (MonoSingleton<NetBase>.Instance._netState != NetState.Connected)
		{
			yield return null;
		}

		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.INTRO);
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.INTRO_LOGIN);
	}

	public override void EndScene()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.INTRO, true);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.INTRO_LOGIN, true);
		// Create may be tapped during the last step of the character-edit tutorial, which then ends here.
		if (MonoSingleton<UIManager>.Instance.GetPanelActive(G_ID.TUTORIAL_FORCE))
		{
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.TUTORIAL_FORCE).GetComponent<UITutorial_Force>().EndTutorial();
		}

		base.EndScene();
	}
}
