/*
 * Runs the confirmation dialog for a mercenary limit-off. SetMercenary fills the gold label and
 * builds display portraits for a main and a sub mercenary, looked up by position in
 * UserInfo.HaveMercenary, and remembers each one's position and mercenary index. BtnTouch_Start
 * sends those four values in a limit-off request and sets IsNow, which blocks BtnTouchClose while
 * the request is pending. RecvMercenaryLimitOff stores the returned mercenary, hands off to the
 * result panel and the mercenary info panel, then closes this dialog.
 */
using UnityEngine;

public class UILobby_Mercenary_LimitOff_Msgbox : MonoBehaviour
{
	[SerializeField]
	private GameObject _goPortraitMercenary_big;

	[SerializeField]
	private GameObject _goMain;

	[SerializeField]
	private GameObject _goSub;

	[SerializeField]
	private UILabel _uiLabelGold;

	private int _MainMercenaryIndex;

	private int _SubMercenaryIndex;

	/// <summary>
	/// byte.MaxValue means no mercenary was found at that position, and the result panel skips a
	/// slot holding it; the matching index field then stays 0.
	/// </summary>
	public byte _MainMercenaryByte = byte.MaxValue;

	public byte _SubMercenaryByte = byte.MaxValue;

	[HideInInspector]
	public bool IsNow;

	public void SetMercenary(byte _mainPosx, byte _subPosx, string gold)
	{
		_uiLabelGold.text = gold;
		MysticTower.SMERCENARY value;
		// A missing main mercenary only skips its portrait; the sub mercenary is still looked up
		// below.
		if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_mainPosx, out value))
		{
			GameObject mainPortraitObject = NGUITools.AddChild(_goMain, _goPortraitMercenary_big);
			UIPortrait_MercenaryInfo mainPortrait = mainPortraitObject.GetComponent<UIPortrait_MercenaryInfo>();
			if (mainPortrait != null)
			{
				mainPortrait.SetMercenary(_mainPosx, false);
				_MainMercenaryByte = _mainPosx;
				_MainMercenaryIndex = value.iMercIndex;
			}
			// The portrait prefab's button, collider and message components are removed so the
			// copy shown here doesn't act as a button.
			Object.Destroy(mainPortraitObject.GetComponent<UIButton>());
			Object.Destroy(mainPortraitObject.GetComponent<BoxCollider>());
			Object.Destroy(mainPortraitObject.GetComponent<UIButtonMessage>());
		}
		if (!MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_subPosx, out value))
		{
			return;
		}
		GameObject subPortraitObject = NGUITools.AddChild(_goSub, _goPortraitMercenary_big);
		UIPortrait_MercenaryInfo subPortrait = subPortraitObject.GetComponent<UIPortrait_MercenaryInfo>();
		if (subPortrait != null)
		{
			subPortrait.SetMercenary(_subPosx, false);
			_SubMercenaryByte = _subPosx;
			_SubMercenaryIndex = value.iMercIndex;
		}
		Object.Destroy(subPortraitObject.GetComponent<UIButton>());
		Object.Destroy(subPortraitObject.GetComponent<BoxCollider>());
		Object.Destroy(subPortraitObject.GetComponent<UIButtonMessage>());
	}

	public void BtnTouchClose()
	{
		if (IsNow)
		{
			return;
		}
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_LIMITOFF_MSGBOX);
	}

	public void BtnTouch_Start()
	{
		// Stays true until cleared elsewhere, so the close button does nothing while the request
		// is out.
		IsNow = true;
		NetBase_Request.Send(R_ID.RequestMercenaryLimitOff, _MainMercenaryIndex, _MainMercenaryByte, _SubMercenaryIndex, _SubMercenaryByte);
	}

	public void RecvMercenaryLimitOff(MysticTower.SMERCENARY Mercenary, byte DeleteMercPosx, int TotalGold)
	{
		// Written before the result panel opens, because its SetLobbyUnit reads HaveMercenary at
		// the main position and so shows the updated entry.
		MonoSingleton<UserInfo>.Instance.HaveMercenary[Mercenary.iPosx] = Mercenary;
		UILobby_Mercenary_LimitOff_Result limitOffResult = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_LIMITOFF_RESULT).GetComponent<UILobby_Mercenary_LimitOff_Result>();
		if (limitOffResult != null)
		{
			limitOffResult.SetMercenary(_MainMercenaryByte, _SubMercenaryByte);
			limitOffResult.SetValue(Mercenary.iMaxLevel);
		}
		UILobby_Mercenary_Info mercenaryInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
		if (mercenaryInfo != null)
		{
			// The info panel gets DeleteMercPosx only after the result panel has read both
			// positions from HaveMercenary.
			mercenaryInfo.ReceiveSellMercenary(DeleteMercPosx, TotalGold, true);
		}
		// NetBase cleared IsNow before this call, so this closes the dialog.
		BtnTouchClose();
	}
}
