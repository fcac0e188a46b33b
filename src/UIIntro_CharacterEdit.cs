/*
 * Collects the new character's name, look and class on the intro screen and sends them in one
 * create request. Each choice button writes its byte into a field that starts at the game's
 * default hair, hair colour, face and the warrior class. BtnTouch_Create checks the name first and
 * sends only when it passes.
 */
using UnityEngine;

public class UIIntro_CharacterEdit : MonoBehaviour
{
	[SerializeField] UIInput _inputName;

	public Transform tfName;
	public Transform tfJob;
	public Transform tfSex;
	public Transform tfCustom;
	public Transform tfPreview;
	public Transform tfCreate;

	/// <summary>
	/// Gender starts at 1 until a gender button is tapped.
	/// </summary>
	byte _gender = 1;
	byte _hairType = GameSetting.DefaultHairModel;
	byte _hairColor = GameSetting.DefaultHairTex;
	byte _faceType = GameSetting.DefaultFace;
	byte _class = (byte)MainJobType.warrior;

	void Start()
	{
		// UIIntroMovie opened the loading panel before this one.
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING, false);
		MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.CHARACTER_EDIT);
	}

	// Each choice button is named by the value it selects.
	public void BtnTouch_Gender(GameObject go) { _gender = byte.Parse(go.name); }
	/// <summary>
	/// byte.Parse throws when a button name is not a whole number from 0 to 255, so renaming a
	/// button breaks its handler.
	/// </summary>
	public void BtnTouch_Hair(GameObject go) { _hairType = byte.Parse(go.name); }
	public void BtnTouch_HairColor(GameObject go) { _hairColor = byte.Parse(go.name); }
	public void BtnTouch_Face(GameObject go) { _faceType = byte.Parse(go.name); }
	public void BtnTouch_Job(GameObject go) { _class = byte.Parse(go.name); }

	public void BtnTouch_Create()
	{
		string name = _inputName.value;
		// Only code 0 lets the request go out. Code 1 gets the length message and any other
		// nonzero code gets the unavailable-name message.
		byte code = Utility.IsAvailable(GameSetting.MAX_NAME_LEN, name);
		if (code == 1)
		{
			// The length message is filled with the minimum and maximum name length, in that
			// order.
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, string.Format(TextTranslation.GetText(T_ID.ERR_OVER_LENGTH_CHARACTERNAME), GameSetting.MIN_NAME_LEN, GameSetting.MAX_NAME_LEN), null);
			return;
		}
		if (code != 0)
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_NOT_AVAILABLE_CHARACTER_NAME), null);
			return;
		}

		// The server receives the values in this order: name, gender, hair, hair colour, face,
		// class.
		NetBase_Request.Send(R_ID.RequestCreateChar, name, _gender, _hairType, _hairColor, _faceType, _class);
	}
}
