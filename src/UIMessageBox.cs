using UnityEngine;
using System;

/// <summary>
/// 메시지 박스 속성을 부여할수 있습니다.
/// </summary>
public class CMessageBox
{
    /// <summary>
    /// Ok/Cancel 여부
    /// </summary>
    public bool okCancel { get; set; }

    /// <summary>
    /// 타이틀
    /// </summary>
    public string title { get; set; }

    /// <summary>
    /// 내용
    /// </summary>
    public string note { get; set; }

    /// <summary>
    /// 내용 컬러
    /// </summary>
    public Color color = Color.white;


    /// <summary>
    /// messagebox"OK" Action
    /// </summary>
    public Action<GameObject> ok { get; set; }

    /// <summary>
    /// messagebox"Cancel" Action
    /// </summary>
    public Action<GameObject> cancel { get; set; }
}

/// <summary>
/// MessageBox UI를 관리 합니다.
/// </summary>
public class UIMessageBox : MonoBehaviour
{
    /// <summary>
    /// ok/ok-cancel 버튼의 메시지 설정 UILabel
    /// </summary>
    public UILabel title, note;

    /// <summary>
    /// ok버튼
    /// </summary>
    public UIButton enter;
    /// <summary>
    /// ok-cancel의 ok버튼
    /// </summary>
    public UIButton ok;
    /// <summary>
    /// ok-cancel의 cancel버튼
    /// </summary>
    public UIButton calcel;

    private bool _isOkCancle;

    /// <summary>
    /// MessageBox에 CMessageBox의 정보를 셋팅 합니다.
    /// </summary>
    /// <param name="msg">MessageBox 정보</param>
    public void SetMessageBox(CMessageBox msg)
    {
        _isOkCancle = msg.okCancel;
        title.text = msg.title;
        note.text = msg.note;
        note.color = msg.color;
        enter.gameObject.SetActive(!msg.okCancel);
        ok.gameObject.SetActive(msg.okCancel);
        calcel.gameObject.SetActive(msg.okCancel);

        // Enter and OK share the ok callback, so either button mode reports the same result.
        enter.GetComponent<UIButtonMessage_SelfClose>().OnClosed = msg.ok;
        ok.GetComponent<UIButtonMessage_SelfClose>().OnClosed = msg.ok;
        calcel.GetComponent<UIButtonMessage_SelfClose>().OnClosed = msg.cancel;

        // The object's own name must match a G_ID member exactly; Enum.Parse throws otherwise,
        // after labels and callbacks are already set. Every button gets this id so closing targets
        // this box.
        G_ID targetID = (G_ID)System.Enum.Parse(typeof(G_ID), this.name);
        enter.GetComponent<UIButtonMessage_SelfClose>().gid = targetID;
        ok.GetComponent<UIButtonMessage_SelfClose>().gid = targetID;
        calcel.GetComponent<UIButtonMessage_SelfClose>().gid = targetID;
    }

    /// <summary>
    /// BackSpace가 눌러졌을때 실행 합니다.
    /// </summary>
    public void BackSpaceEvent()
    {
        // Back acts as cancel in OK/Cancel mode and as enter in OK-only mode, so backing out never
        // skips the box's callback.
        if (_isOkCancle)
            calcel.SendMessage("Send", SendMessageOptions.DontRequireReceiver);
        else
            enter.SendMessage("Send", SendMessageOptions.DontRequireReceiver);
    }
}
