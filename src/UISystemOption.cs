/*
 * Option panel. OnEnable copies the current GameSetting values and the stored frame speed into the
 * controls. Each toggle handler flips its GameSetting value and shows the result, and the audio
 * switches and volumes are also written to PlayerPrefs here. The account part shows the user id
 * and offers a Facebook link to guests. After FacebookManager signs in, FacebookLink_CallBack
 * sends the change and RecvChangeUserType stores the result. Account deletion goes through a
 * confirm window.
 */
using UnityEngine;

public class UISystemOption : MonoBehaviour
{
	[SerializeField] UIToggle _uiToggleBGM;
	[SerializeField] UIToggle _uiToggleOrder;
	[SerializeField] UISlider _uiSliderBGM;
	[SerializeField] UISlider _uiSliderOrder;
	[SerializeField] UIToggle _uiToggleVibrate;
	[SerializeField] UIToggle _uiToggleSleep;
	[SerializeField] UIToggle _uiToggleDirect;
	[SerializeField] UIToggle[] _uiToggleSpeed;	// QS_Speed 0, 1, 2 = 20, 30, 60 fps
	[SerializeField] UILabel _uiLabelUserID;
	[SerializeField] GameObject _goFacebookLink;
	[SerializeField] GameObject _goDeleteConfirm;

	void OnEnable()
	{
		_uiToggleBGM.value = GameSetting.QS_AudioBGM;
		_uiToggleOrder.value = GameSetting.QS_AudioOrder;
		_uiSliderBGM.value = GameSetting.QS_AudioBGM_Volume;
		_uiSliderOrder.value = GameSetting.QS_AudioOrder_Volume;
		_uiToggleVibrate.value = GameSetting.GS_VIBERATE;
		_uiToggleSleep.value = GameSetting.GS_SLEEP;
		_uiToggleDirect.value = GameSetting.GS_DIRECT;
		// A never-saved speed reads as 2. A stored value outside 0 to 2 would index past the
		// toggle array.
		_uiToggleSpeed[PlayerPrefs.GetInt("QS_Speed", 2)].value = true;
		_goDeleteConfirm.SetActive(false);
		UpdateAccount();
	}

	void UpdateAccount()
	{
		_uiLabelUserID.text = MonoSingleton<UserInfo>.Instance.UserID;
		// Only guest accounts get the Facebook link button.
		_goFacebookLink.SetActive(MonoSingleton<UserInfo>.Instance.UserType == LoginType.eGuest);
	}

	public void BtnTouch_BGM()
	{
		// The new value comes from GameSetting rather than the toggle, so the setting and the
		// control cannot drift apart.
		bool isOn = !GameSetting.QS_AudioBGM;
		GameSetting.QS_AudioBGM = isOn;
		// The switch is stored as 1 or 0.
		PlayerPrefs.SetInt("QS_isBGM", isOn ? 1 : 0);
		_uiToggleBGM.value = isOn;
	}

	public void BtnTouch_Order()
	{
		bool isOn = !GameSetting.QS_AudioOrder;
		GameSetting.QS_AudioOrder = isOn;
		PlayerPrefs.SetInt("QS_isOrder", isOn ? 1 : 0);
		_uiToggleOrder.value = isOn;
	}

	public void OnChange_VolumeBGM()
	{
		// The slider value is stored as it is, both in GameSetting and in PlayerPrefs.
		GameSetting.QS_AudioBGM_Volume = _uiSliderBGM.value;
		PlayerPrefs.SetFloat("QS_VolumeBGM", _uiSliderBGM.value);
	}

	public void OnChange_VolumeOrder()
	{
		GameSetting.QS_AudioOrder_Volume = _uiSliderOrder.value;
		PlayerPrefs.SetFloat("QS_VolumeOrder", _uiSliderOrder.value);
	}

	public void BtnTouch_Vibrate()
	{
		// Vibrate, sleep and direct are changed through GameSetting only; nothing here writes them
		// to PlayerPrefs.
		GameSetting.GS_VIBERATE = !GameSetting.GS_VIBERATE;
		_uiToggleVibrate.value = GameSetting.GS_VIBERATE;
	}

	public void BtnTouch_Sleep()
	{
		GameSetting.GS_SLEEP = !GameSetting.GS_SLEEP;
		_uiToggleSleep.value = GameSetting.GS_SLEEP;
	}

	public void BtnTouch_Direct()
	{
		GameSetting.GS_DIRECT = !GameSetting.GS_DIRECT;
		_uiToggleDirect.value = GameSetting.GS_DIRECT;
	}

	// The speed buttons are named 0, 1 and 2; BattleScene reads QS_Speed when a battle begins.
	public void BtnTouch_Speed(GameObject go)
	{
		// int.Parse throws if a speed button is renamed to something that is not a number.
		int speed = int.Parse(go.name);
		PlayerPrefs.SetInt("QS_Speed", speed);
		_uiToggleSpeed[speed].value = true;
	}

	public void BtnTouch_FacebookLink()
	{
		MonoSingleton<FacebookManager>.Instance.Login(FacebookLoginType.eConnect);
	}

	public void FacebookLink_CallBack()
	{
		// The Facebook user id and access token come from the Facebook SDK after the connect
		// login.
		NetBase_Request.Send(R_ID.RequestChangeUserType, (byte)LoginType.eFacebook, FB.UserId, FB.AccessToken);
	}

	public void RecvChangeUserType(byte userType, string userID)
	{
		// The server's byte is cast back to LoginType, so it must match the enum's values.
		MonoSingleton<UserInfo>.Instance.UserType = (LoginType)userType;
		MonoSingleton<UserInfo>.Instance.UserID = userID;
		// The next start logs in with the linked account.
		PlayerPrefs.SetInt("LoginType", userType);
		UpdateAccount();
	}

	// The confirm window holds its own text and OK / cancel buttons.
	public void BtnTouch_DeleteAccount()
	{
		_goDeleteConfirm.SetActive(true);
	}

	public void BtnTouch_DeleteCancel()
	{
		_goDeleteConfirm.SetActive(false);
	}

	public void BtnTouch_DeleteOK()
	{
		// The confirm window closes before the delete request goes out, so it cannot be confirmed
		// twice from the same opening.
		_goDeleteConfirm.SetActive(false);
		NetBase_Request.Send(R_ID.RequestUserInfoDelete, (byte)MonoSingleton<UserInfo>.Instance.UserType, MonoSingleton<UserInfo>.Instance.UserID);
	}

	public void BtnTouch_Close()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.SYSTEM_OPTION);
	}
}
