/*
 * Connects Unity to the current Android activity and forwards named calls to it through JNI. Awake
 * fetches the activity from UnityPlayer, and every outgoing method gives up with an error log when
 * that activity is null. The rs-prefixed methods take result strings back and log or store them.
 * registrationID is shared state: rsRegIDCall stores it and setGCMinfo sends it, so the RegidCall
 * round trip should finish before setGCMinfo.
 */
using UnityEngine;

public class AndroidManager : MonoBehaviour {
	public string SERVER_URL = "http://203.0.113.10:8000";
	public string NOTIFICATION_ID = "100002";
	public string registrationID = "9900000000000001";

	public string sAndroidLog = "Unity3D for android plugin Sample.. ";
	/// <summary>
	/// Only GetInstance assigns this, so an AndroidManager added any other way leaves IsInit false.
	/// </summary>
	static AndroidManager instance;
	
	public AndroidJavaObject curActivity;

	public string vibrate;
	public string sound;
	public string userIndex;

	int _nServerCallCount;

	// CALL! -> This ACTIVITY Init... 
	public static bool IsInit() {
		if (instance == null) {
			return false;
		}
		return true;
	}

	// CALL! -> This ACTIVITY 
	public static AndroidManager GetInstance()
	{
		if (instance == null) {
			// AddComponent runs Awake here, so curActivity is fetched before the instance is
			// returned.
			instance = new GameObject ("AndroidManager").AddComponent<AndroidManager> ();
		}

		return instance;
	}

	void Awake () 
	{
        // Create a proxy object with necessary information of the platform configuration.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        // AndroidJavaObject Ojbect 
        curActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		// The object is placed under the GameManager's DontDestroyBase when one exists and
		// otherwise stays at the scene root.
		if(MonoSingleton<GameManager>.Instance.DontDestroyBase != null)
			transform.parent = MonoSingleton<GameManager>.Instance.DontDestroyBase.transform;
	}

	public void CallJavaFunction(string strFunc, string strTemp)//strFunc : Java Function Name
	{
		if(null == curActivity)
		{
			Debug.LogError("NOR ACTIVITY call... confirm AGAIN DOC's");
			return;
		}
		// The Java method must accept exactly one string argument.
		curActivity.Call(strFunc, strTemp);

	}

	void AndroidLog(string msg){sAndroidLog = msg;}

	// RegID call(in unity)
	public void RegidCall()
	{
		if(null == curActivity)
		{
			Debug.LogError("NOR ACTIVITY call... confirm AGAIN DOC's");
			return;
		}
		Debug.Log("RegidCall");
		curActivity.Call("RegidCall");
	}

	// regID 처리 결과
	public void rsRegIDCall(string regID)
	{
		registrationID = regID;
		Debug.Log("RegID Call result : "+registrationID);			
	}

	// GCM 정보 셋팅(서버URL, 노티 이미지 ID, 진동, 소리)
	public void setGCMinfo(string vibrate, string sound, string userIndex)
	{
		if(null == curActivity)
		{
			Debug.LogError("NOR ACTIVITY call... confirm AGAIN DOC's");
			return;
		}
		// The vibrate and sound parameters hide the fields of the same name, and registrationID
		// holds whatever rsRegIDCall last stored or the field's initial value.
		curActivity.Call("setGCMinfo", SERVER_URL, NOTIFICATION_ID, vibrate, sound, registrationID);
		Debug.Log("setGCMinfo : "+registrationID);
	}

	public void rsSetGCMinfo(string rsSetGCMinfo)
	{
		Debug.Log("SET GCM info result : "+rsSetGCMinfo);			
	}

	//renbeviaServerCall : 서버의 가용버전을 체크
	//2회까지 만 콜적용
	public void renbeviaServerCall()
	{
		// The counter is never reset, so only two calls reach Java per instance, and the third and
		// later calls do nothing. Attempts made while the activity is null are not counted.
		if (_nServerCallCount < 2)
		{
			if (null != curActivity)
			{
				curActivity.Call("renbeviaServerCall");
                _nServerCallCount ++;
                Debug.Log("renbeviaServerCall : "+_nServerCallCount);
            }
			else
			{
				Debug.LogError("NOR ACTIVITY call... confirm AGAIN DOC's");
			}
		}
	}

	public void rsRenbeviaServerCall(string serverCall)
	{
		Debug.Log ("push Reg rssult : " + serverCall);
	}

}
