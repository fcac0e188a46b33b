using System;
using UnityEngine;

// The forced tutorial overlay: a dark background, a text box with an NPC and a pointing finger
// from tb_tutorial_pos, and the highlighted UI raised above the background.
public class UITutorial_Force : MonoBehaviour
{
	// By TutorialArrowType; the finger sprite points right.
	static readonly float[] FINGER_ANGLE = { 0f, 0f, 180f, 270f, 90f };

	[SerializeField] GameObject _goBlackBG;
	[SerializeField] GameObject _goTextBox;
	[SerializeField] UISprite _uiSpriteTextBox;
	[SerializeField] UILabel _uiLabelText;
	[SerializeField] GameObject[] _goNPC = new GameObject[2];	// TutorialNPCType Left, Right; inside the text box
	[SerializeField] Transform _tfFinger;
	[SerializeField] Transform _tfTarget;						// holds the raised UI

	Transform _tfRaised;
	Transform _tfRaisedParent;
	bool _isTouchTarget;
	Action _callBack;

	// isTouchTarget: the step waits for a tap on target, whose own handler moves the tutorial on;
	// otherwise a tap on the background or text box runs callBack.
	public void SetForceTutorial(int key, bool isTouchTarget, Transform target, Action callBack)
	{
		ReturnUI();
		_isTouchTarget = isTouchTarget;
		_callBack = callBack;
		_goBlackBG.SetActive(true);

		TutorialPosInfo info = tb_tutorial_pos.GetTutorialPosInfo((short)key);
		_goTextBox.SetActive(info != null);
		if (info != null)
		{
			_goTextBox.transform.localPosition = info.boxPos;
			_uiSpriteTextBox.width = info.boxWidth;
			_uiSpriteTextBox.height = info.boxHeight;
			_uiLabelText.text = tb_tutorial_text.GetText(info.textId);
			for (int i = 0; i < _goNPC.Length; i++)
				_goNPC[i].SetActive((int)info.npcType == i + 1);

			_tfFinger.gameObject.SetActive(info.fingerType != TutorialArrowType.None);
			_tfFinger.localPosition = info.fingerPos;
			_tfFinger.localRotation = Quaternion.Euler(0f, 0f, FINGER_ANGLE[(int)info.fingerType]);
		}

		if (target != null)
		{
			_tfRaised = target;
			_tfRaisedParent = target.parent;
			target.parent = _tfTarget;
		}
	}

	public void BtnTouch_Next()
	{
		if (_isTouchTarget || _callBack == null)
			return;

		Action callBack = _callBack;
		_callBack = null;
		callBack();
	}

	// Puts the raised UI back under its own panel.
	public void ReturnUI()
	{
		if (_tfRaised == null)
			return;

		if (_tfRaisedParent != null)
			_tfRaised.parent = _tfRaisedParent;
		else
			Destroy(_tfRaised.gameObject);
		_tfRaised = null;
	}

	public void CloseTextBox()
	{
		_goTextBox.SetActive(false);
		_tfFinger.gameObject.SetActive(false);
	}

	public void HideBlackBG()
	{
		_goBlackBG.SetActive(false);
	}

	public void EndTutorial()
	{
		ReturnUI();
		_callBack = null;
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.TUTORIAL_FORCE);
	}
}
