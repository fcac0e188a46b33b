/*
 * Handles Facebook sign-in and friend loading through the FB SDK. Login stores whether the attempt
 * is a game login or an account link and shows the matching loading UI. It then runs the SDK
 * through init, login and success, and OnInitComplete and LoginCallback rejoin that chain
 * asynchronously. LoginSuccess or CloseLoading ends the chain according to the stored type.
 * GetFriendList asks for the friend list once, and FriendListCallback fills FBFriendList, flagging
 * ids found in UserInfo's AddFriendList or FriendAll.
 */
using UnityEngine;
using System.Collections.Generic;
using MysticTower;

public class FacebookManager : MonoSingleton<FacebookManager>
{
	readonly string FACEBOOK_PERMISSION = "user_friends";
	
	/// <summary>
	/// Set by Login and read by every later callback, so the async chain knows which loading UI to
	/// close and which success path to take.
	/// </summary>
	private FacebookLoginType _eLoginType;
	
	// 친구목록
    public Dictionary<string, FBFriendInfo> FBFriendList = new Dictionary<string, FBFriendInfo>();
    /// <summary>
    /// Blocks a second request while one is in flight; FriendListCallback clears it.
    /// </summary>
    private bool isLoadingFriend;
    public bool IsLoadedFriend = false;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		// Parents this object under GameManager's persistent root only if that root already
		// exists; GameManager.Initialize is what creates it.
		if (MonoSingleton<GameManager>.Instance.DontDestroyBase != null)
		{
			transform.parent = MonoSingleton<GameManager>.Instance.DontDestroyBase.transform;
		}
	}
	
    // Login
    public void Login(FacebookLoginType loginType)
	{
        // Must be stored before OpenLoading, which picks the loading UI from it.
        _eLoginType = loginType;

        OpenLoading();

		// If the SDK is not initialized, the flow goes through OnInitComplete; a logged-out
		// session goes straight to FB.Login; an existing session skips to LoginSuccess.
		if (!FB.IsInitialized)
		{
			FB.Init(OnInitComplete);
		}
        else if (!FB.IsLoggedIn)
        {
            FB.Login(FACEBOOK_PERMISSION, LoginCallback);
        }
        else
        {
            LoginSuccess();
        }
	}
	
	void OnInitComplete(){
        if (!FB.IsLoggedIn)
        {
            FB.Login(FACEBOOK_PERMISSION, LoginCallback);
        }
        else
        {
            LoginSuccess();
        }
	}
	
	void LoginCallback(FBResult result)
	{
        // An error closes the loading UI and shows the failure message; no error but still not
        // logged in only closes the loading UI.
        if (result.Error != null)
        {
            CloseLoading();
            //로그인 실패시 메세지 출력
            MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_FACEBOOK_LOGIN_FAILED));
        }
        else if (!FB.IsLoggedIn)
        {
            CloseLoading();
        }
        else
        {
            LoginSuccess();
        }
	}

    void LoginSuccess()
    {
        // For eLogin the loading text stays up while LoginManager continues; for eConnect the wait
        // popup closes and the option panel is told the link finished.
        if (_eLoginType == FacebookLoginType.eLogin)
        {
            MonoSingleton<LoginManager>.Instance.Login(LoginType.eFacebook, string.Empty);
        }
        else if (_eLoginType == FacebookLoginType.eConnect)
        {
            CloseLoading();

            UISystemOption _systemOption = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.SYSTEM_OPTION).GetComponent<UISystemOption>();
            _systemOption.FacebookLink_CallBack();
        }
    }
	
	// Logout
	public void Logout()
	{
		if (FB.IsLoggedIn)
        {
			FB.Logout();
        }
	}

    void OpenLoading()
    {
        if (_eLoginType == FacebookLoginType.eLogin)
        {
            MonoSingleton<UIManager>.Instance.SetLoadingText(TextTranslation.GetText(T_ID.MSG_FACEBOOK_INIT));
        }
        else
        {
            MonoSingleton<UIManager>.Instance.OpenLoadingWait(TextTranslation.GetText(T_ID.MSG_FACEBOOK_INIT));
        }
    }

    void CloseLoading()
    {
        if (_eLoginType == FacebookLoginType.eLogin)
        {
            // DontRequireReceiver lets the intro panel react if it has LoginError, with no error
            // if it doesn't.
            MonoSingleton<UIManager>.Instance.GetPanel(G_ID.INTRO_LOGIN).SendMessage("LoginError", SendMessageOptions.DontRequireReceiver);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING, false);
        }
        else
        {
            MonoSingleton<UIManager>.Instance.CloseLoadingWiat();
        }
    }
	
	// 친구목록 가져오기
	public void GetFriendList()
	{
		if (IsLoadedFriend || isLoadingFriend)
        {
			return;
        }
		
		FB.API("me/friends", Facebook.HttpMethod.GET, FriendListCallback);
		isLoadingFriend = true;
	}
	
	void FriendListCallback(FBResult result)
	{
		if (result.Error == null)
		{
            // Expects a "data" array of objects with string "id" and "name"; any other shape
            // throws on the casts.
            Dictionary<string, object> dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            List<object> infos = (List<object>)dict["data"];
				
            foreach (object info in infos)
            {
                Dictionary<string, object> friend = info as Dictionary<string, object>;
				
				FBFriendInfo fInfo = new FBFriendInfo();
				fInfo.id = (string)friend["id"];
				fInfo.name = (string)friend["name"];
				
				if (MonoSingleton<UserInfo>.Instance.AddFriendList.Contains(fInfo.id))
				{
					fInfo.isAlready = true;
				}
				
				if (this.IsAlreadyFriend(fInfo.id))
				{
					fInfo.isAlready = true;
				}
				
				FBFriendList.Add(fInfo.id, fInfo);
			}
		}
		
		// Set even after an error, so GetFriendList never retries.
		IsLoadedFriend = true;
		isLoadingFriend = false;
	}
	
	bool IsAlreadyFriend(string id)
	{
		// Linear scan comparing each record's sUserID to the Facebook id; false when there are
		// none.
		Dictionary<int, SFRIEND>.ValueCollection vc = MonoSingleton<UserInfo>.Instance.FriendAll.Values;
		foreach (SFRIEND data in vc)
		{
			if (data.sUserID == id)
			{
				return true;
			}
		}
		
		return false;
	}
}
