/*
 * Shows a skill-name banner. ShowMe fades the background in after a short delay and reveals the
 * label when that fade finishes. FinishMe fades the background out and hides both parts once it is
 * done. Both parts start hidden.
 */
using UnityEngine;

public class UIBattle_SkillName : MonoBehaviour {
	[SerializeField]
	private UISprite _uiSpriteBG = null;

	[SerializeField]
	private UILabel _uiLabelName = null;

	void Awake()
	{
		NGUITools.SetActive (_uiSpriteBG.gameObject, false);
		NGUITools.SetActive (_uiLabelName.gameObject, false);
	}

	public void SetSkillName(string skillName)
	{
		_uiLabelName.text = skillName;
	}

	public void ShowMe()
	{
		TweenAlpha tweenAlpha = _uiSpriteBG.GetComponent<TweenAlpha> ();
		tweenAlpha.delay = 0.4f;
		tweenAlpha.duration = 0.3f;
		tweenAlpha.from = 0.0f;
		tweenAlpha.to = 1.0f;
		// EventDelegate.Set replaces any earlier onFinished handler, so this one tween, shared by
		// show and hide, calls only the latest callback.
		EventDelegate.Set (tweenAlpha.onFinished, EndME);
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.PlayForward ();
		NGUITools.SetActive (_uiSpriteBG.gameObject, true);
	}

	public void EndME()
	{
		NGUITools.SetActive (_uiLabelName.gameObject, true);
	}

	public void FinishMe()
	{
		// A banner whose background is inactive has nothing to fade out.
		if (_uiSpriteBG.gameObject.activeSelf == false) return;

		TweenAlpha tweenAlpha = _uiSpriteBG.GetComponent<TweenAlpha> ();
		tweenAlpha.delay = 0.7f;
		tweenAlpha.duration = 0.2f;
		tweenAlpha.from = 1.0f;
		tweenAlpha.to = 0.0f;
		EventDelegate.Set (tweenAlpha.onFinished, CloseME);
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.PlayForward ();
	}

	public void CloseME()
	{
		NGUITools.SetActive (_uiSpriteBG.gameObject, false);
		NGUITools.SetActive (_uiLabelName.gameObject, false);
	}
}
