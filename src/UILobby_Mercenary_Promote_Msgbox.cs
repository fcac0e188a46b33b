/*
 * Shows the promotion confirmation with the main and material portraits and the cost. On confirm,
 * it sends an upgrade request with each mercenary's table index and posx. When the response comes
 * in, RecvMercenaryPromote opens the result panel and removes the consumed posx values from the
 * promote list and the mercenary info list. It then adds the returned mercenary to the user's
 * owned set, new set and collection bits if it isn't already there. IsNow blocks closing from the
 * time the request is sent.
 */
using UnityEngine;

public class UILobby_Mercenary_Promote_Msgbox : MonoBehaviour {
	
	#region ----- SerializeField
	[SerializeField] GameObject _goPortraitMercenary_big;
	[SerializeField] GameObject _goMain;
	[SerializeField] GameObject _goSub;

	[SerializeField] UILabel _uiLabelGold;
	#endregion
	
	#region ----- Private
	/// <summary>
	/// These are filled from the owned records in SetMercenary and sent along with the posx values
	/// in the upgrade request.
	/// </summary>
	int _MainMercenaryIndex;	// 대상 용병의 Index
	int _SubMercenaryIndex;		// 재료 용병의 Index
	#endregion
	
	#region ----- Public
	/// <summary>
	/// BtnTouchEnchant sets this and BtnTouchClose refuses to close while it is true. Nothing shown
	/// here clears it.
	/// </summary>
	[HideInInspector]
	public bool IsNow;
	
	public byte _MainMercenaryByte = 0xff;	// 대상 용병의 posx(레벨업 최종결과를 표시)
    public byte _SubMercenaryByte = 0xff;	// 재료 용병의 posx
	#endregion
	
	/// <summary>
	/// Each side is filled only if its posx is owned. Otherwise that slot stays empty and its byte
	/// and index fields keep their earlier values.
	/// </summary>
	public void SetMercenary(byte _mainPosx, byte _subPosx, string gold)
	{
		_uiLabelGold.text = gold;
		
		MysticTower.SMERCENARY MercenaryData;
		if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_mainPosx, out MercenaryData))
		{
			GameObject goMercenary = NGUITools.AddChild(_goMain, _goPortraitMercenary_big);
			UIPortrait_MercenaryInfo portraitMercenary = goMercenary.GetComponent<UIPortrait_MercenaryInfo>();
			
			if(portraitMercenary != null){
				portraitMercenary.SetMercenary(_mainPosx, false);
				_MainMercenaryByte = _mainPosx;
				_MainMercenaryIndex = MercenaryData.iMercIndex;
			}

			Destroy(goMercenary.GetComponent<UIButton>());
            Destroy(goMercenary.GetComponent<BoxCollider>());
			Destroy(goMercenary.GetComponent<UIButtonMessage>());
		}
		
		if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_subPosx, out MercenaryData))
		{
			GameObject goMercenary = NGUITools.AddChild(_goSub, _goPortraitMercenary_big);
			UIPortrait_MercenaryInfo portraitMercenary = goMercenary.GetComponent<UIPortrait_MercenaryInfo>();
			
			if(portraitMercenary != null){
				portraitMercenary.SetMercenary(_subPosx, false);
				_SubMercenaryByte = _subPosx;
				_SubMercenaryIndex = MercenaryData.iMercIndex;
			}
			
			Destroy(goMercenary.GetComponent<UIButton>());
            Destroy(goMercenary.GetComponent<BoxCollider>());
			Destroy(goMercenary.GetComponent<UIButtonMessage>());
		}
	}

	/// <summary>
	/// This only closes the panel when no upgrade request is marked as in progress.
	/// </summary>
	public void BtnTouchClose()
    {
		if(IsNow == true)
		return;
		
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_PROMOTE_MSGBOX, true);
	}
	
	/// <summary>
	/// The request carries (main index, main posx, material index, material posx) in that order. No
	/// dialog state changes apart from IsNow.
	/// </summary>
	public void BtnTouchEnchant()
	{
		IsNow = true;
		
		NetBase_Request.Send(R_ID.RequestMercenaryUpgrade, _MainMercenaryIndex, _MainMercenaryByte, _SubMercenaryIndex, _SubMercenaryByte);
	}
	
	/// <summary>
	/// The result panel receives the posx values stored by SetMercenary, not the delete posx values
	/// from the response.
	/// </summary>
	public void RecvMercenaryPromote(MysticTower.SMERCENARY Mercenary, byte DeleteMercPosx, byte DeleteSubPosx, int TotalGold)
	{
		GameObject goPanelResult = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_PROMOTE_RESULT, null).gameObject;
		UILobby_Mercenary_Promote_Result _Result = goPanelResult.GetComponent<UILobby_Mercenary_Promote_Result>() as UILobby_Mercenary_Promote_Result;

		if (_Result != null)
		{
			_Result.SetMercenary(_MainMercenaryByte, _SubMercenaryByte);
			_Result.SetValue(true, Mercenary);
		}
		
		// 업그레이드 완료되면 선택된 용병을 list에서 삭제해줌. 대상 용병도 삭제해줬다가 다시 추가함.
		UILobby_Mercenary_Promote Promote = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_PROMOTE).GetComponent<UILobby_Mercenary_Promote>() as UILobby_Mercenary_Promote;
			
		if (Promote != null)
		{
			// Each call also clears the promote screen's material selection. The info panel is
			// then told about the same two posx values with the total gold.
			Promote.ReceiveDeleteMercenary(DeleteMercPosx);
			Promote.ReceiveDeleteMercenary(DeleteSubPosx);
		}
		
		// 우측의 용병 리스트도 업데이트 해줌.
		UILobby_Mercenary_Info Info = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>() as UILobby_Mercenary_Info;
			
		if (Info != null)
		{
			Info.ReceiveSellMercenary(DeleteMercPosx, TotalGold, true);
			Info.ReceiveSellMercenary(DeleteSubPosx, TotalGold, true);
		}

		#region 패치 이후 미보유 판정인데 정상
		// Mercenary 서버에도 넣어주지 않으면, 슬롯 오픈 전에 인벤 꽉찾다 팝업을 해서 정상 판정이 되지 못한다.
		if (MonoSingleton<UserInfo>.Instance.HaveMercenary.ContainsKey(Mercenary.iPosx) == false)
		{
			// The returned mercenary is added only if its posx isn't owned yet. It then counts as
			// new, and it may also be new to the collection.
			MonoSingleton<UserInfo>.Instance.HaveMercenary.Add(Mercenary.iPosx,Mercenary);
			
			MonoSingleton<UserInfo>.Instance.MercenaryNew.Add(Mercenary.iPosx);
			
			//용병 획득 내역 저장. 도감에 저장, 새 도감 id.
			int iBookPosxOff = Mercenary.iMercIndex / 64;	//몇 번째의 Dictionary인지.
			int iBookPosxOn = Mercenary.iMercIndex % 64;	//그 Dictionary의 몇번째 비트인지.
			if(Utility.CheckBit(iBookPosxOn, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[iBookPosxOff]) == false)	//among 64
			{
				// For iMercIndex 130, the flag is bit 2 of Book_MercGain[2]. The index is recorded
				// as new in the collection only the first time that bit goes from clear to set.
				MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Add(Mercenary.iMercIndex);
				Utility.SetBit(iBookPosxOn, ref MonoSingleton<UserInfo>.Instance.Book_MercGain[iBookPosxOff], true);
			}
		}
		#endregion
		
		// NetBase cleared IsNow before this call, so the dialog closes.
		BtnTouchClose();
	}
}
