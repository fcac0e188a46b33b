/*
 * Shows one chat row as a name label followed by a " : text" label placed right after the name.
 * SetChat records the sender's user and DB index and passes them to a UIOpenUserName on the name
 * label. SetTip puts a translated tip heading in place of the name and can slide the row in as a
 * notice.
 */
using UnityEngine;

public class UIChatItem : MonoBehaviour
{
	[SerializeField]
	private UILabel _uiLabelUserName;
	
	[SerializeField]
	private UILabel _uiLabelText;

    public int UserIndex = 0;
    /// <summary>
    /// Stays 255 until SetChat stores a real DB index.
    /// </summary>
    public byte DBIndex = 255;

	public void SetChat(byte dbIndex, int _userIndex, string _userName, string chat)
	{
        DBIndex = dbIndex;
		UserIndex = _userIndex;

        _uiLabelUserName.text = _userName;
		_uiLabelText.text = string.Format(" : {0}", chat);

        UIOpenUserName userInfo = _uiLabelUserName.GetComponent<UIOpenUserName>();
        if(userInfo != null)
        {
            userInfo.SetUserIndex(_userIndex);
            userInfo.SetDBIndex(dbIndex);
        }

		Vector3 pos = Vector3.zero;

		_uiLabelUserName.transform.localPosition = Vector3.zero;
		pos.x += _uiLabelUserName.width;

		_uiLabelText.transform.localPosition = pos;
	}

	public void SetTip(string chat, bool notify = false)
	{
		_uiLabelUserName.text = TextTranslation.GetText(T_ID.WORD_NOTIFY_TIP);
		_uiLabelText.text = string.Format(" : {0} ", chat);

		Vector3 pos = Vector3.zero;

		_uiLabelUserName.transform.localPosition = Vector3.zero;
		pos.x += _uiLabelUserName.width;

		_uiLabelText.transform.localPosition = pos;
		pos.x += _uiLabelText.width;

        if(notify)
        {
            TweenPosition tween = GetComponent<TweenPosition>();
            if (tween != null)
            {
                transform.localPosition = tween.from;
                // Same slide rule as the alarm row: 550 units left for short rows, otherwise text
                // width plus 20; e.g. width 600 gives 620.
                tween.to = (pos.x < 550f) ? tween.from + Vector3.left * 550f : tween.from + Vector3.left * (pos.x + 20f);
                tween.ResetToBeginning();
                tween.PlayForward();
            }
        }
	}
}
