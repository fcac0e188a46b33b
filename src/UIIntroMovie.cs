/*
 * Plays a scripted intro as one coroutine: after showing _goBI, it steps through thirteen scenes.
 * The scenes switch between four loaded textures, slide _uiTexture with a position tween, drive an
 * alpha tween back and forth, and type captions taken from the intro table. Each caption is added
 * to _uiLabel as a typewriter component. WaitTime holds the sequence until that component is gone
 * and then two seconds more, so SkipText shortens a caption by removing the component early. When
 * the last caption ends, BtnTouch_Close picks the next panel from the prologue flag and closes
 * this one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIIntroMovie : MonoBehaviour
{
	[SerializeField]
	UITexture _uiTexture;
	[SerializeField]
	UITexture _uiTextureCenter;

	[SerializeField]
	UILabel _uiLabel;
	[SerializeField]
	UILabel _uiLabelCenter;

	[SerializeField]
	TweenAlpha		_twAlpha;

	/// <summary>
	/// Filled once in Start with open1 to open4 from texture/, so the scenes read indices 0 to 3.
	/// </summary>
	List<Texture2D> _uiTexture2D = new List<Texture2D>();

	public GameObject _goBI;

	/// <summary>
	/// Caption strings kept in the order the table's dictionary enumerates its values; Start reads
	/// indices 1 through 18, so the table needs at least 19 entries or the indexing throws.
	/// </summary>
	List<string> strTexts = new List<string>();

	void Awake()
	{
		// The labels and both textures start hidden; each scene turns on only the ones it uses.
		_uiLabel.text = string.Empty;
		NGUITools.SetActive(_uiLabel.gameObject, false);
		NGUITools.SetActive(_uiLabelCenter.gameObject, false);
		NGUITools.SetActive(_uiTexture.gameObject, false);
		NGUITools.SetActive(_uiTextureCenter.gameObject, false);

		// 로딩씬 통과하지 않고 바로 옴. 배경음악 안나와서 깔아줌.
		MonoSingleton<AudioManager>.Instance.Play("BGM_Map", true);
		MonoSingleton<GameManager>.Instance.szLobbyAudioKey = "BGM_Map";

		// If the table is missing, strTexts stays empty and the first caption lookup in Start
		// throws.
		IntroMovieTable intros = MonoSingleton<TableManager>.Instance.GetTable(TableType.IntroMovieTable) as IntroMovieTable;
		if (intros != null)
		{
			foreach (var item in intros.GetDictionary.Values)
			{
				strTexts.Add(item.text);
			}
		}
	}

	IEnumerator Start()
	{
		// The textures load before the first wait, so every index exists by the time the scenes
		// assign them.
		_uiTexture2D.Add(MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", "open1"));
		_uiTexture2D.Add(MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", "open2"));
		_uiTexture2D.Add(MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", "open3"));
		_uiTexture2D.Add(MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", "open4"));

		// Opening timing: 1 s with nothing shown, 4 s with _goBI active, then 1 s more before
		// scene one.
		yield return new WaitForSeconds(1.0f);

		// BI
		_goBI.SetActive(true);
		yield return new WaitForSeconds(4.0f);
		_goBI.SetActive(false);

		// An empty string only hides the center label; the font size 10 is not applied.
		SetTextCenter(string.Empty, 10);
		yield return new WaitForSeconds(1.0f);

		#region SCENE#1
		_uiTexture.mainTexture = _uiTexture2D[0];
		NGUITools.SetActive(_uiTexture.gameObject, true);

		// The alpha tween runs from 1 to 0 over 1 s. Each scene opens this way and closes with the
		// reverse, 0 to 1, before its 1 s wait, so alpha is back at 1 whenever the next scene
		// swaps textures.
		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		// Slides the side texture from x 626 to x 310 at a fixed y of -308 over 4 s, with no
		// delay.
		SetTweenPos(_uiTexture.gameObject, new Vector3(626.0f, -308.0f, 0.0f), new Vector3(310.0f, -308.0f, 0.0f), 4.0f, 0.0f);

		yield return new WaitForSeconds(0.5f);

		// Here 12 is characters per second for the typewriter: a 36-character caption takes about
		// 3 s to type, and WaitTime then adds 2 s.
		SetText(strTexts[1], 12);
		yield return	StartCoroutine(WaitTime());
		// An empty string just clears and hides the label; the 0 is ignored.
		SetText(string.Empty, 0);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#2
		// Scene two keeps image 0 on the side texture and only pans it along a new path.
		SetTweenPos(_uiTexture.gameObject, new Vector3(-640.0f, -308.0f, 0.0f), new Vector3(-542.0f, -180.0f, 0.0f), 4.0f, 0.0f);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[2], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#3
		// Scene three shows the same image 0 on the centered texture and hides the panned one.
		_uiTextureCenter.mainTexture = _uiTexture2D[0];

		NGUITools.SetActive(_uiTexture.gameObject, false);
		NGUITools.SetActive(_uiTextureCenter.gameObject, true);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[3], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		// A half-second gap between two captions shown in the same scene.
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[4], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#4
		NGUITools.SetActive(_uiTextureCenter.gameObject, false);

		_uiTexture.mainTexture = _uiTexture2D[1];
		NGUITools.SetActive(_uiTexture.gameObject, true);
		SetTweenPos(_uiTexture.gameObject, new Vector3(-627.0f, 0.0f, 0.0f), new Vector3(-625.0f, -308.0f, 0.0f), 4.0f, 0.0f);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[5], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#5
		// Scene five shows no texture, only a centered caption at font size 50. It has a fixed 3 s
		// hold and no typewriter, so WaitTime is not used.
		NGUITools.SetActive(_uiTexture.gameObject, false);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		SetTextCenter(strTexts[6], 50);
		yield return new WaitForSeconds(3.0f);

		SetTextCenter(string.Empty, 10);
		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#6
		// Re-enables the side texture, which still holds image 1 from scene four.
		NGUITools.SetActive(_uiTexture.gameObject, true);
		SetTweenPos(_uiTexture.gameObject, new Vector3(620.0f, 305.0f, 0.0f), new Vector3(-20.0f, -17.0f, 0.0f), 4.0f, 0.0f);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);
		
		SetText(strTexts[7], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 10);

		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[8], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#7
		NGUITools.SetActive(_uiTexture.gameObject, false);

		_uiTextureCenter.mainTexture = _uiTexture2D[1];
		NGUITools.SetActive(_uiTextureCenter.gameObject, true);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[9], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[10], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#8
		_uiTexture.mainTexture = _uiTexture2D[2];

		NGUITools.SetActive(_uiTexture.gameObject, true);
		NGUITools.SetActive(_uiTextureCenter.gameObject, false);
		SetTweenPos(_uiTexture.gameObject, new Vector3(622.0f, 305.0f, 0.0f), new Vector3(487.0f, 127.0f, 0.0f), 4.0f, 0.0f);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[11], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[12], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 10);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#9
		// Scene nine keeps image 2 and only pans it again.
		SetTweenPos(_uiTexture.gameObject, new Vector3(-628.0f, -130.0f, 0.0f), new Vector3(-501.0f, -308.0f, 0.0f), 4.0f, 0.0f);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[13], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#10
		_uiTextureCenter.mainTexture = _uiTexture2D[2];

		NGUITools.SetActive(_uiTexture.gameObject, false);
		NGUITools.SetActive(_uiTextureCenter.gameObject, true);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[14], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#11
		_uiTexture.mainTexture = _uiTexture2D[3];

		NGUITools.SetActive(_uiTexture.gameObject, true);
		NGUITools.SetActive(_uiTextureCenter.gameObject, false);
		SetTweenPos(_uiTexture.gameObject, new Vector3(-607.0f, 305.0f, 0.0f), new Vector3(-261.0f, 192.0f, 0.0f), 4.0f, 0.0f);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[15], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[16], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#12
		_uiTextureCenter.mainTexture = _uiTexture2D[3];

		NGUITools.SetActive(_uiTexture.gameObject, false);
		NGUITools.SetActive(_uiTextureCenter.gameObject, true);

		StartFade(1.0f, 0.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[17], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);

		StartFade(0.0f, 1.0f, 1.0f, 0.0f, false);
		yield return new WaitForSeconds(1.0f);
		#endregion

		#region SCENE#13
		NGUITools.SetActive(_uiTextureCenter.gameObject, false);

		// A duration of 0 makes this tween finish at once, putting alpha at 0. The final scene has
		// no closing fade afterwards.
		StartFade(1.0f, 0.0f, 0.0f, 0.0f, false);
		yield return new WaitForSeconds(0.5f);

		SetText(strTexts[18], 12);
		yield return StartCoroutine(WaitTime());
		SetText(string.Empty, 0);
		#endregion

		// Yielding a plain value just resumes on the next frame, so closing happens one frame
		// later.
		yield return	true;

		BtnTouch_Close();
	}

	/// <summary>
	/// Requires a TweenPosition on obj. ResetToBeginning snaps the object to _from before
	/// PlayForward, so a tween still running from the previous scene restarts from the new start
	/// point.
	/// </summary>
	void SetTweenPos(GameObject obj, Vector3 _from, Vector3 _to, float _duration, float _delay)
	{
		TweenPosition tp = obj.GetComponent<TweenPosition>();
		tp.duration = _duration;
		tp.delay = _delay;
		tp.from = _from;
		tp.to = _to;

		tp.ResetToBeginning();
		tp.PlayForward();
	}

	/// <summary>
	/// Polls every frame until no typewriter component remains on the label, for example after
	/// SkipText destroys it, then keeps the caption on screen for 2 s more.
	/// </summary>
	public IEnumerator WaitTime()
	{
		while (_uiLabel.gameObject.GetComponent<TypewriterEffect_renbevia>() != null)
		{
			yield return null;
		}

		yield return new WaitForSeconds(2.0f);
	}
	/// <summary>
	/// Deactivates the label and, for non-empty text, attaches a new typewriter component with the
	/// text and speed, reactivating the label last. The text is set to a space rather than empty,
	/// so the non-empty check in SkipText still passes.
	/// </summary>
	void SetText(string str, int _second)
	{
		_uiLabel.text = " ";
		NGUITools.SetActive(_uiLabel.gameObject, false);

		if (str != string.Empty)
		{
			TypewriterEffect_renbevia tw = _uiLabel.gameObject.AddComponent<TypewriterEffect_renbevia>();
			tw.mText = str;
			tw.charsPerSecond = _second;

			NGUITools.SetActive(_uiLabel.gameObject, true);
		}
	}

	/// <summary>
	/// Unlike SetText, this writes the text directly at the given font size, with no typewriter.
	/// </summary>
	void SetTextCenter(string str, int _fontSize)
	{
		_uiLabelCenter.text = " ";
		NGUITools.SetActive(_uiLabelCenter.gameObject, false);

		if (str != string.Empty)
		{
			_uiLabelCenter.text = str;
			_uiLabelCenter.fontSize = _fontSize;

			NGUITools.SetActive(_uiLabelCenter.gameObject, true);
		}
	}

	#region FADE
	/// <summary>
	/// Reset followed by PlayForward restarts from 'from' on every call, even if an earlier fade is
	/// still running; enabling it last keeps the tween updating.
	/// </summary>
	public void StartFade(float from, float to, float duration, float delay, bool hide)
	{
		_twAlpha.from = from;
		_twAlpha.to = to;
		_twAlpha.duration = duration;
		_twAlpha.delay = delay;

		_twAlpha.ResetToBeginning();
		_twAlpha.PlayForward();

		_twAlpha.enabled = true;
	}

	/// <summary>
	/// Disabling the tween stops alpha where it is, without resetting it.
	/// </summary>
	public void EndFade()
	{
		_twAlpha.enabled = false;
	}
	#endregion



	/// <summary>
	/// With GS_PROLOG set, it switches to BGM_Main, clears the flag so this branch runs only once,
	/// and closes the panel. Otherwise it sets a loading message and opens the character edit panel
	/// before closing this one.
	/// </summary>
	public void BtnTouch_Close()
	{
		if (GameSetting.GS_PROLOG)
		{
			MonoSingleton<AudioManager>.Instance.Play("BGM_Main", true);
			GameSetting.GS_PROLOG = false;

			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.INTRO_MOVIE, true); // 인트로 영상 종료
		}
		else
		{
			MonoSingleton<UIManager>.Instance.SetLoadingText(TextTranslation.GetText(T_ID.MSG_LOADING_DATA));

			MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.INTRO_CHARACTER_EDIT, null);
			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.INTRO_MOVIE, true); // 인트로 영상 종료
		}
	}

	/// <summary>
	/// Acts only while a typewriter is attached: it puts the full text on the label and destroys
	/// the component, which lets WaitTime move on to its 2 s hold.
	/// </summary>
	public void SkipText()
	{
		if (_uiLabel.text != string.Empty)
		{
			TypewriterEffect_renbevia tw = _uiLabel.gameObject.GetComponent<TypewriterEffect_renbevia>();
			if (tw != null)
			{
				tw.charsPerSecond = 1000000;
				_uiLabel.text = tw.mText;
				Destroy(tw);
			}
		}
	}
}
