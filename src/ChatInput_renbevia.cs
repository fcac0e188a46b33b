/*
 * Submits chat input in this order: strip NGUI symbols, skip empty text or a true UseChatting
 * result, filter the text, send it to the server, echo it into the chat area, then clear and
 * deselect the input.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Chat Input - renbevia")]
[RequireComponent(typeof(UIInput))]
public class ChatInput_renbevia : MonoBehaviour
{
	public UIChatting	_chat;					//!< 채팅 Area
	public bool fillWithDummyData = false;

	UIInput mInput;

	void Start ()
	{
		mInput				= GetComponent<UIInput>();
		mInput.label.maxLineCount	= 1;
	}
	
	public void OnSubmit()
	{
		if(_chat != null)
		{
		    string text = NGUIText.StripSymbols(mInput.value);
		    
		    // Can't submit empty messages
		    if (text == string.Empty) return;

			if (MonoSingleton<GameManager>.Instance.UseChatting()) return;

			// 비속어 체크
			text = CHECKWORDS(text);
			// 서버 전송
			NetBase_Request.Send(R_ID.RequestUserChat, new object [] { text });

			_chat.SetChat(255, MonoSingleton<UserInfo>.Instance.iUserIndex, MonoSingleton<UserInfo>.Instance.CharInfo.sName, text);
			
		    if (!string.IsNullOrEmpty(text))
		    {
		        mInput.value = "";
		        mInput.isSelected = false;
		    }
		}
	}

	public string CHECKWORDS(string str)
	{
		FilteringTable ft = MonoSingleton<TableManager>.Instance.GetTable(TableType.FilteringTable) as FilteringTable;

		if( ft != null )
		{
			foreach(string s in ft.GetDictionary.Values) 	
			{
				// Each table value is used as a case-insensitive regular expression and every
				// match becomes three asterisks. Patterns run in dictionary order, so later
				// patterns see the text earlier ones already replaced.
				str = System.Text.RegularExpressions.Regex.Replace(str, s, "***", System.Text.RegularExpressions.RegexOptions.IgnoreCase );
			}
		}

		return str;
	}
}
