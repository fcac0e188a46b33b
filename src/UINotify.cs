/*
 * Shows one notification at a time: a chat or tip in _goChat, or an alarm in _goGet, over a shared
 * background. StartProcess cancels any pending hide and hides everything before showing the chosen
 * item, so a new notice replaces the old one. Tips and alarms stay until EndNotify is called.
 */
using UnityEngine;
using MysticTower;

public class UINotify : MonoBehaviour {
	public GameObject _goChat;
	public GameObject _goGet;
	[SerializeField]
	private GameObject _goBG;
	
	
	/// <summary>
	/// 채팅/가지고 있는것이 보여지는 시간
	/// </summary>
	private float waitforTime = 2.0f;
	
    private void Awake(){
		OnFinish();
	}
	
	public void SetNotifyTip(string str)
	{
        StartProcess(0);
        _goChat.transform.localPosition = new Vector3(0.0f, -110.0f, 0.0f);
        _goChat.GetComponent<UIChatItem>().SetTip(str, true);
	}
	
	public void SetNotifyChat(string name, string chat)
	{
        StartProcess(0);
        _goChat.transform.localPosition = new Vector3(-550.0f, -110.0f, 0.0f);
        _goChat.GetComponent<UIChatItem>().SetChat(0,0,name,chat);
        
        // Chats hide on their own. Invoke counts scaled time, so multiplying by timeScale keeps
        // about 2.5 real seconds; at timeScale 2, for example, the delay is 5 game seconds.
        Invoke("OnFinish", 2.5f * Time.timeScale);
	}
	
	public void SetNotifyAlarm(SALARMMESSAGE msg)
	{
        StartProcess(msg.Type);
        _goGet.GetComponent<UIChatGetItem>().SetAlarm(msg, true);
	}

	public void StartProcess(byte index)
	{
		CancelInvoke("OnFinish");
		OnFinish();

        _goChat.SetActive(index == 0 ? true : false);
        _goGet.SetActive(index != 0 ? true : false);
        _goBG.SetActive(true);
	}

	public void EndNotify()
	{
		Invoke("OnFinish", 1.5f * Time.timeScale);
	}
	
	private void OnFinish()
	{
        _goChat.SetActive(false);
        _goGet.SetActive(false);
        _goBG.SetActive(false);
	}
}
