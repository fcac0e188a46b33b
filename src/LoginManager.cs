/*
 * Drives the login handshake for the client. Login or Login2 records which credentials were used
 * and sends a first-logon request, and the network layer then calls RecvFirstLogon with the reply.
 * That coroutine saves the remembered credentials, loads bundles, audio and tables in sequence,
 * and seeds mission data. It then either opens the intro movie for a new account or requests
 * character info, whose reply RecvCharInfo handles by switching to the main scene and destroying
 * this object. The login type stored in PlayerPrefs lets UserInfoDeleteCancel_Relogin resend the
 * same credentials later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nettention.Proud;

public class LoginManager : MonoSingleton<LoginManager>
{
	/// <summary>
	/// Login type of the current attempt. RecvFirstLogon copies it to UserInfo, so it must be set
	/// before the reply arrives.
	/// </summary>
	private LoginType _tLoginType;
	private string _strPassword = string.Empty;
	private string _strDevID = string.Empty;
	private string _strDevPass = string.Empty;

	void Awake()
	{
		if (GameManager.Instance.ManagerBase != null)
			transform.parent = GameManager.Instance.ManagerBase.transform;		
	}

	/// <summary>
	/// value is the guest password. Facebook ignores it and sends the SDK user id and access token
	/// instead.
	/// </summary>
	public void Login(LoginType loginType, string value = "")
	{
		_tLoginType = loginType;
		
		// Persisted before sending. UserInfoDeleteCancel_Relogin reads it back to choose which
		// credentials to resend.
		PlayerPrefs.SetInt("LoginType", (int)loginType);

		if (loginType == LoginType.eGuest)
		{
			_strPassword = value;
			
			NetBase_Request.Send(R_ID.RequestFirstLogon,
				loginType, 
				SystemInfo.deviceUniqueIdentifier,
				value,
				string.Empty);
		}
		else if (loginType == LoginType.eFacebook)
		{
			NetBase_Request.Send(R_ID.RequestFirstLogon, 
				loginType,
				FB.UserId, 
				string.Empty,
				FB.AccessToken);
		}
		else if (loginType == LoginType.eGoogle)
		{
			
		}

        UIManager.Instance.SetLoadingText(TextTranslation.GetText(T_ID.MSG_NOW_LOGIN));
	}

	public void Login2(string devId, string devPassword)
	{
		// Developer logins reach the server as guest logins with an explicit id. PlayerPrefs still
		// records eDev, so the relogin path resends devId rather than the device identifier.
		_tLoginType = LoginType.eGuest;

		_strDevID = devId;
		_strDevPass = devPassword;

		PlayerPrefs.SetInt("LoginType", (int)LoginType.eDev);
		
		NetBase_Request.Send(R_ID.RequestFirstLogon, 
			LoginType.eGuest,
			devId,				
			devPassword,
			string.Empty);

        UIManager.Instance.SetLoadingText(TextTranslation.GetText(T_ID.MSG_NOW_LOGIN));
	}
   

    /// <summary>
    /// isExistCharacter 0 means the account has no character yet. All three credential keys are
    /// written every time, so a field not set in this session overwrites any earlier stored value
    /// with an empty string.
    /// </summary>
    public IEnumerator RecvFirstLogon(byte isExistCharacter)
    {
		UserInfo.Instance.UserType = _tLoginType;
		
		PlayerPrefs.SetString("Password", _strPassword);
		PlayerPrefs.SetString("ID2", _strDevID);
		PlayerPrefs.SetString("Password2", _strDevPass);

        UIManager.Instance.SetLoadingText(TextTranslation.GetText(T_ID.MSG_LOADING_DATA));

        // Each load is awaited in order. SetMissionData below reads the mission table, so it runs
        // only after TableLoadLoop has completed.
        yield return StartCoroutine(ResourceManager.Instance.Load_AssetBundle_AllController());
		yield return StartCoroutine(AudioManager.Instance.Initialize());
		yield return StartCoroutine(TableManager.Instance.TableLoadLoop());
		
		IgaworksUnityPluginAOS.Common.setUserId(UserInfo.Instance.iUserIndex.ToString());
		GameManager.Instance.GA_LogEvent("LOGIN", "IN", string.Format("{0}({1})", UserInfo.Instance.UserID, UserInfo.Instance.iUserIndex), 1);

		MissionManager.Instance.SetMissionData();
		
		// The four opening textures are cached before either intro path opens a panel.
		yield return StartCoroutine(ResourceManager.Instance.Load_AssetBundle_Texture("texture/", "open1", null));
		yield return StartCoroutine(ResourceManager.Instance.Load_AssetBundle_Texture("texture/", "open2", null));
		yield return StartCoroutine(ResourceManager.Instance.Load_AssetBundle_Texture("texture/", "open3", null));
		yield return StartCoroutine(ResourceManager.Instance.Load_AssetBundle_Texture("texture/", "open4", null));

		if (isExistCharacter == 0)
		{
			UIManager.Instance.OpenPanel(G_ID.INTRO_MOVIE, null);
			UIManager.Instance.ClosePanel(G_ID.INTRO_LOGIN, true);
		}
		else
		{
			UIManager.Instance.SetLoadingText(TextTranslation.GetText(T_ID.MSG_CHECK_CHAR_INFO));
			
			// 캐릭터의 정보를 요청합니다.						
			NetBase_Request.Send(R_ID.RequestCharInfo);	
		}
		
		// Set on both branches, after the request is sent and without waiting for its reply.
		GameSetting.ReLogin = true;
    }

    public void RecvCharInfo()
    {
        // 캐릭터 생성 패널을 닫고 메인 씬으로 로드를 합니다.		
		
        UIManager.Instance.ClosePanel(G_ID.INTRO_CHARACTER_EDIT, true);
        SceneManager.Instance.ChangeScene("MainScene");

        // Removes this manager once the scene change has been requested.
        Destroy(gameObject);
    }
	
	
	public void UserInfoDeleteCancel_OK(GameObject go)
	{
		// Asks the server to cancel a pending deletion for the current user id, sending the login
		// type held in memory.
		NetBase_Request.Send(R_ID.RequestUserInfoDeleteCancel, UserInfo.Instance.UserID, _tLoginType);
	}

	public void UserInfoDeleteCancel_Relogin(GameObject go)
	{
		// Defaults to 0 when nothing was stored. The first two branches use this stored type,
		// while the Facebook branch checks the in-memory _tLoginType.
		LoginType loginType = (LoginType)PlayerPrefs.GetInt("LoginType", 0);
		
		if (loginType == LoginType.eDev)
		{
			NetBase_Request.Send(R_ID.RequestFirstLogon,
				LoginType.eGuest, 
				_strDevID,
				_strDevPass,
				string.Empty);
		}
		else if(loginType == LoginType.eGuest)
		{			
			NetBase_Request.Send(R_ID.RequestFirstLogon,
				LoginType.eGuest, 
				SystemInfo.deviceUniqueIdentifier,
				_strPassword,
				string.Empty);
		}
		else if (_tLoginType == LoginType.eFacebook)
		{
			NetBase_Request.Send(R_ID.RequestFirstLogon, 
				_tLoginType,
				FB.UserId, 
				string.Empty,
				FB.AccessToken);
		}
		else if (_tLoginType == LoginType.eGoogle)
		{
			
		}

		UIManager.Instance.SetLoadingText(TextTranslation.GetText(T_ID.MSG_NOW_LOGIN));
	}
}
