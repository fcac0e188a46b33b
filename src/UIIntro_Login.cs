/*
 * Drives the intro login. It first signs in to the platform's social service, then either shows
 * the login page or repeats the stored login method. The "AutoLogin" key is set whenever a login
 * starts and deleted by LoginError, so a failed login brings back the manual page on the next
 * start. "LoginType" picks dev, Facebook or guest login when logging in again.
 */
using System;
using UnityEngine;

public class UIIntro_Login : MonoBehaviour
{
	[SerializeField] GameObject _goLoginPage;
	[SerializeField] UIInput _inputID;
	[SerializeField] UIInput _inputPassword;

	void Awake()
	{
		// The page stays hidden until NextPage decides whether a manual login is needed.
		_goLoginPage.SetActive(false);
		// The fields are prefilled from the same "ID2" and "Password2" keys that NextPage uses for
		// a repeated dev login.
		_inputID.value = PlayerPrefs.GetString("ID2");
		_inputPassword.value = PlayerPrefs.GetString("Password2");
	}

	void Start()
	{
		// SocialAuthCallback calls NextPage for AuthType 1, whether sign-in succeeded or not.
		if (UnityEngine.Social.localUser.authenticated)
		{
			NextPage();
		}
		else
		{
			MonoSingleton<GameManager>.Instance.AuthType = 1;
			UnityEngine.Social.localUser.Authenticate(MonoSingleton<GameManager>.Instance.SocialAuthCallback);
		}
	}

	public void NextPage()
	{
		// A missing key reads as 0, so a first start always shows the login page.
		if (PlayerPrefs.GetInt("AutoLogin", 0) == 0)
		{
			_goLoginPage.SetActive(true);
			return;
		}

		// Any stored value other than dev or Facebook falls through to guest login.
		LoginType loginType = (LoginType)PlayerPrefs.GetInt("LoginType", 0);
		if (loginType == LoginType.eDev)
			MonoSingleton<LoginManager>.Instance.Login2(PlayerPrefs.GetString("ID2"), PlayerPrefs.GetString("Password2"));
		else if (loginType == LoginType.eFacebook)
			MonoSingleton<FacebookManager>.Instance.Login(FacebookLoginType.eLogin);
		else
			BtnTouch_Guest();
	}

	public void BtnTouch_Guest()
	{
		// A guest account is the device id with a password made on its first login.
		string password = PlayerPrefs.GetString("Password");
		// The "N" format gives 32 hex digits, so MAX_PASSWORD_LEN must not exceed 32 or Substring
		// throws.
		if (string.IsNullOrEmpty(password))
			password = Guid.NewGuid().ToString("N").Substring(0, GameSetting.MAX_PASSWORD_LEN);

		// AutoLogin is set before the request, so it stays set unless LoginError removes it.
		StartLogin();
		MonoSingleton<LoginManager>.Instance.Login(LoginType.eGuest, password);
	}

	public void BtnTouch_Facebook()
	{
		StartLogin();
		MonoSingleton<FacebookManager>.Instance.Login(FacebookLoginType.eLogin);
	}

	public void BtnTouch_DevLogin()
	{
		if (string.IsNullOrEmpty(_inputID.value) || string.IsNullOrEmpty(_inputPassword.value))
		{
			// An empty ID is reported before an empty password.
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(string.IsNullOrEmpty(_inputID.value) ? T_ID.ERR_ID_WARNING : T_ID.ERR_PW_WARNING), null);
			return;
		}

		StartLogin();
		MonoSingleton<LoginManager>.Instance.Login2(_inputID.value, _inputPassword.value);
	}

	void StartLogin()
	{
		_goLoginPage.SetActive(false);
		PlayerPrefs.SetInt("AutoLogin", 1);
	}

	public void LoginError()
	{
		// Deleting the key makes NextPage show the manual page on the next start.
		PlayerPrefs.DeleteKey("AutoLogin");
		_goLoginPage.SetActive(true);
	}
}
