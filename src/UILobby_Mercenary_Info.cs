/*
 * Runs the lobby team screen: three decks of mercenary slot portraits, plus the flow for putting a
 * mercenary into, moving it within, or taking it out of the current deck. The Set methods only
 * open the slot-picking overlay or send a request. The Receive methods take slot and position
 * bytes and apply a finished change to UserInfo.UseMercenaryKey, the GameManager deck, mercenary
 * deck bits and unit models. They then refresh the portraits here and the selection marks in the
 * linked owned-mercenary list. TempStorage.DeckIndex is 1-based and names the current deck.
 * _changeMercenary and bMoveMerc carry the pending choice from the Set methods into
 * SetChangeMercenary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MysticTower;

public class UILobby_Mercenary_Info : MonoBehaviour {

	[SerializeField]
	private UILobby_MyMercenary		_scMyMerc;

	[SerializeField]
	private UIFormation				_scFormation;

	[SerializeField]
	private GameObject				_goPortraitMercenary;

	[SerializeField]
	private GameObject				_goSelect;

	[SerializeField]
	private UIToggle[]				_MercDeck = new UIToggle[GameSetting.MAX_MERC_DECK_COUNT];

	[SerializeField]
	private GameObject[]			_goMyMercDeck = new GameObject[GameSetting.MAX_MERC_DECK_COUNT];

	/// <summary>
	/// Portrait slots for decks 1, 2 and 3, filled in Awake. The loops that index them run to
	/// MAX_USE_MERC_COUNT, so that constant must not exceed 4.
	/// </summary>
	private UIPortrait_MercenaryInfo[]	_usePortraitMercenary0 = new UIPortrait_MercenaryInfo[4];
	private UIPortrait_MercenaryInfo[]	_usePortraitMercenary1 = new UIPortrait_MercenaryInfo[4];
	private UIPortrait_MercenaryInfo[]	_usePortraitMercenary2 = new UIPortrait_MercenaryInfo[4];

	[SerializeField]
	private GameObject[]				_goSelectChild;
	[SerializeField]
	private TweenPosition[]				_tpSelectChild;

	/// <summary>
	/// True between SetMoveMercenary and the next slot pick, so SetChangeMercenary sends a move
	/// instead of a register request. SetOutMercenary, SetInMercenary and CloseWindow clear it.
	/// </summary>
	private bool						bMoveMerc;

	public Transform tfBaseMerc;
	public Transform tfSelect;
	public Transform tfDeck2;
	public Transform tfList;
	public Transform tfBackBtn;
	public Transform tfFormationTab;
	public Transform tfFormationWin;


	/// <summary>
	/// Mercenary chosen by SetMoveMercenary or SetInMercenary. SetChangeMercenary reads its index
	/// and position for the request.
	/// </summary>
	private SMERCENARY _changeMercenary;

	
	/// <summary>
	/// Array for the current TempStorage.DeckIndex. Any value other than 2 or 3 falls back to deck
	/// 1's array.
	/// </summary>
	private UIPortrait_MercenaryInfo[] PortraitMercenary
	{
		get
		{
			if (MonoSingleton<TempStorage>.Instance.DeckIndex == 1)	return _usePortraitMercenary0;
			if (MonoSingleton<TempStorage>.Instance.DeckIndex == 2)	return _usePortraitMercenary1;
			if (MonoSingleton<TempStorage>.Instance.DeckIndex == 3)	return _usePortraitMercenary2;
			return _usePortraitMercenary0;
		}
	}
	/// <summary>
	/// Same mapping as PortraitMercenary, but for a given deck number. Deck 0, the default in
	/// UpdateUseMercenaryList, and other out-of-range values resolve to deck 1.
	/// </summary>
	private UIPortrait_MercenaryInfo[] GetPortraitMercenary(int tab)
	{
		if (tab == 1)	return _usePortraitMercenary0;
		if (tab == 2)	return _usePortraitMercenary1;
		if (tab == 3)	return _usePortraitMercenary2;
		return _usePortraitMercenary0;
	}
	
	
	/// <summary>
	/// Builds the portraits for all three decks once, before OnEnable fills them with data.
	/// </summary>
	private void Awake()
	{
		CreateMyTeam_LoadPortrait(_goMyMercDeck[0], _usePortraitMercenary0);
		CreateMyTeam_LoadPortrait(_goMyMercDeck[1], _usePortraitMercenary1);
		CreateMyTeam_LoadPortrait(_goMyMercDeck[2], _usePortraitMercenary2);
	}

	// Use this for initialization
	IEnumerator Start ()
	{
		// Waits one frame, then turns on the toggle of the saved deck. DeckIndex is 1-based, so
		// deck 2 selects _MercDeck[1].
		yield return null;

		_MercDeck[MonoSingleton<TempStorage>.Instance.DeckIndex-1].value = true;
	}

	private void OnEnable()
	{

		// Deck 2 unlocks at character level 10. Below that its toggle takes no clicks, the sprite
		// and label are greyed, the label shows the plain team word padded with spaces, and the
		// Rock child is shown.
		_MercDeck[1].collider.enabled = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10 ? false : true;
		_MercDeck[1].GetComponent<UISprite>().color = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10 ?
			UtilityColor.ChangeNGUIColor(128, 128, 128, 255) : Color.white;

		UILabel label1 = _MercDeck[1].transform.FindChild("Label").GetComponent<UILabel>();

		label1.color = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10 ?
			UtilityColor.ChangeNGUIColor(128, 128, 128, 255) : UtilityColor.ChangeNGUIColor(230, 204, 155, 255);

		label1.text = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10 ? string.Format("{0}     ", TextTranslation.GetText(T_ID.WORD_TEAM)) : TextTranslation.GetText(T_ID.WORD_TEAM2);



		_MercDeck[1].transform.FindChild("Rock").gameObject.SetActive(MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10 ? true : false);


		// Deck 3 follows the same rules with a level 20 threshold.
		_MercDeck[2].collider.enabled = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 20 ? false : true;
		_MercDeck[2].GetComponent<UISprite>().color = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 20 ?
			UtilityColor.ChangeNGUIColor(128, 128, 128, 255) : Color.white;

		UILabel label2 = _MercDeck[2].transform.FindChild("Label").GetComponent<UILabel>();

		label2.color = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 20 ?
			UtilityColor.ChangeNGUIColor(128, 128, 128, 255) : UtilityColor.ChangeNGUIColor(230, 204, 155, 255);

		label2.text = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 20 ? string.Format("{0}     ", TextTranslation.GetText(T_ID.WORD_TEAM)) : TextTranslation.GetText(T_ID.WORD_TEAM3);


		_MercDeck[2].transform.FindChild("Rock").gameObject.SetActive(MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 20 ? true : false);


		
		// Refreshes every slot of all three decks, not just the current one.
		UpdateUseMercenaryList();


		// Only one tutorial step is sent: the deck tutorial wins over the mercenary upgrade one
		// when both are open.
		if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.DECK))
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_2_Deck", SendMessageOptions.RequireReceiver);
		}
		//메르세나리 업그레이드
		else if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP))
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_2_MercUp", SendMessageOptions.RequireReceiver);
		}
	}


	// 하고 있는 팀 보여주기
	private void UpdateUseMercenaryList()
	{
		int count = GameSetting.MAX_USE_MERC_COUNT;

		for (int i = 0; i < count; ++i)
		{
			UpdateUseMercenaryList(i, 1);
			UpdateUseMercenaryList(i, 2);
			UpdateUseMercenaryList(i, 3);
		}
	}

	// 하고 있는 팀 보여주기
	public void UpdateUseMercenaryList(int arrNum, int deck = 0)
	{
		// The key is the mercenary's position in HaveMercenary. 255 marks an empty slot, and a key
		// no longer owned is treated the same way, hiding the portrait. For example, deck 2 slot 0
		// holding 255 leaves that portrait inactive.
		byte key = MonoSingleton<UserInfo>.Instance.GetUseMercenaryKey(deck)[arrNum];
		
		if(key != 255 &&
			MonoSingleton<UserInfo>.Instance.HaveMercenary.ContainsKey(key))
		{
			// A slot whose prefab had no UIPortrait_MercenaryInfo stays null after Awake and is
			// skipped here.
			if(this.GetPortraitMercenary(deck)[arrNum] == null)	return;
			
			this.GetPortraitMercenary(deck)[arrNum].gameObject.SetActive(true);
			
			SMERCENARY mercenary = MonoSingleton<UserInfo>.Instance.HaveMercenary[key];
			this.GetPortraitMercenary(deck)[arrNum].SetMercenary(mercenary.iPosx, false);
		}
		else
		{
			this.GetPortraitMercenary(deck)[arrNum].gameObject.SetActive(false);
		}
	}

	private void CreateMyTeam_LoadPortrait(GameObject target, UIPortrait_MercenaryInfo[] merc)
	{
		int count = GameSetting.MAX_USE_MERC_COUNT;
		
		for (int i = 0; i < count; ++i)
		{
			// Child i of the deck object is the anchor for slot i. The portrait starts hidden
			// until UpdateUseMercenaryList finds a mercenary for it.
			GameObject cObj =
				NGUITools.AddChild(target.transform.GetChild(i).gameObject, _goPortraitMercenary);
			
			cObj.SetActive(false);
			
			UIPortrait_MercenaryInfo script = cObj.GetComponent<UIPortrait_MercenaryInfo>();
			if (script != null)	merc[i] = script;
		}
		
	}

	
	public void CloseWindow()
	{
		//메르세나리 장착 튜토리얼
		if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERCENARY))
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("End_Mercenary", SendMessageOptions.RequireReceiver);
		}

		bMoveMerc = false;

		// SendMessage with RequireReceiver logs an error if no component on this object handles
		// ReturnBack.
		base.SendMessage("ReturnBack", SendMessageOptions.RequireReceiver);
		
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_INFO, true);
	}
	
	
	private void OpenMercenaryDetailInfo(GameObject obj)
	{
		// Leaves slot-picking mode before opening the detail panel for the clicked portrait's
		// mercenary position.
		_goSelect.SetActive(false);
		
		GameObject pObj = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO, null).gameObject;
		UILobby_Mercenary_Detail_Info script = pObj.GetComponent<UILobby_Mercenary_Detail_Info>();
		UIPortrait_MercenaryInfo obj_script = obj.GetComponent<UIPortrait_MercenaryInfo>();
		script.SetMercenary(obj_script.MercPosX);
	}
	
	public void SetOutMercenary(SMERCENARY mercenary)
	{
		bMoveMerc = false;

		// Finds the slot of the current GameManager deck that holds this mercenary and sends a
		// release request for it. If no slot matches, nothing is sent.
		for (int i = 0; i < GameSetting.MAX_USE_MERC_COUNT; ++i)
		{
			SUSEMERC use = MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[i];
			
			if (use != null && use.iPosx == mercenary.iPosx)
			{
				// 넷으로 장착해제 보내라
				NetBase_Request.Send(R_ID.RequestMercenaryRelease, mercenary.iMercIndex, mercenary.iPosx, use.iUsePosx);
				break;
			}
		}
	}

	public void SetMoveMercenary(SMERCENARY mercenary)
	{
		bMoveMerc = true;

		_changeMercenary = mercenary;

		// Every slot is a valid target for a move. Each marker's tween restarts from its
		// beginning.
		for (int i = 0; i < GameSetting.MAX_USE_MERC_COUNT; ++i)
		{
			_tpSelectChild[i].ResetToBeginning();
			_goSelectChild[i].SetActive(true);
		}
		
		_goSelect.SetActive(true);
	}

	public void SetInMercenary(SMERCENARY mercenary)
	{
		bMoveMerc = false;

		_changeMercenary = mercenary;

		MercenaryInfo mercnyInfo = tb_merc.GetMercenaryInfo(_changeMercenary.iMercIndex);
		// A mercenary missing from tb_merc stops here without opening the overlay, though
		// _changeMercenary has already been replaced.
		if (mercnyInfo == null)	return;

		// Holds the index of the first equipped mercenary sharing this one's groupDuplicate, or -1
		// if there is none. The scan reads UseMercenaryKey and skips keys not found in
		// HaveMercenary.
		int deplicate_index = -1;

		for (int i = 0; i < GameSetting.MAX_USE_MERC_COUNT; ++i)
		{
			byte key = MonoSingleton<UserInfo>.Instance.UseMercenaryKey[i];
			SMERCENARY mercny;
			if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(key, out mercny))
			{
				MercenaryInfo mInfo = tb_merc.GetMercenaryInfo(mercny.iMercIndex);
				if (mInfo != null &&
				    mInfo.groupDuplicate == mercnyInfo.groupDuplicate)
				{
					deplicate_index = i;
					break;
				}
			}
		}

		for (int i = 0; i < GameSetting.MAX_USE_MERC_COUNT; ++i)
		{
			_tpSelectChild[i].ResetToBeginning();

			// If a same-group mercenary is equipped, only its slot is offered, so the new one can
			// only replace it. For example, a match at index 2 leaves only _goSelectChild[2]
			// active. Otherwise every slot is offered.
			if (deplicate_index >= 0)
				_goSelectChild[i].SetActive(i == deplicate_index);
			else
				_goSelectChild[i].SetActive(true);
		}

		_goSelect.SetActive(true);

		//메르세나리 장착 튜토리얼
		if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERCENARY))
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_6_Mercenary", SendMessageOptions.RequireReceiver);
		}

	}

	/// 선택한 위치에 용병을 바꿔 넣을 때
	public void SetChangeMercenary(GameObject obj)
	{
		// Slot clicks count only while the picking overlay is shown.
		if (!_goSelect.activeInHierarchy)	return;

		// The clicked marker's name carries the slot number. The Receive handlers index with slot
		// minus 1, so these numbers are 1-based. byte.Parse throws on a non-numeric name.
		byte Slot = byte.Parse(obj.name);

		if (bMoveMerc)
		{
			bMoveMerc = false;
			NetBase_Request.Send(R_ID.RequestMercenaryMove, _changeMercenary.iMercIndex, _changeMercenary.iPosx, Slot);
				
			return;
		}

		// Without a pending move, _changeMercenary is registered into the chosen slot.
		NetBase_Request.Send(R_ID.RequestMercenaryRegist, _changeMercenary.iMercIndex, _changeMercenary.iPosx, Slot);

	}

	public void SameGroupError()
	{
		MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.NOTE_TEAM_ADD_SAME_MERCENARY), null);
		_goSelect.SetActive(false);
	}


	public void ChangeDeck(GameObject go)
	{
		// The object's name is the deck number, 1 to 3.
		byte num = byte.Parse(go.name);

		if (num == MonoSingleton<TempStorage>.Instance.DeckIndex)
		{
			return;
		}

		// Ignores the event unless this deck's toggle is now on, so a toggle being switched off
		// does nothing.
		if (!_MercDeck[num - 1].value)
		{
			return;
		}

		MonoSingleton<TempStorage>.Instance.DeckIndex = num;
		_goSelect.SetActive(false);

		// UnitManager refreshes its mercenary models for the new deck, and an open formation view
		// is redrawn last.
		MonoSingleton<UnitManager>.Instance.UpdateMerc();

		if(num == 2 && MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.DECK))
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_Deck", SendMessageOptions.RequireReceiver);
		}

		if (_scFormation.gameObject.activeSelf) _scFormation.UpdateFormation();
	}


	public void ReceiveSetInMercenary(byte TargetSlot, byte TargetMercPosx, byte ReleaseMercPosx)
	{
		// Throws if TargetMercPosx is not owned. Slot numbers are 1-based, so TargetSlot 3 writes
		// index 2 of UseMercenaryKey and of the GameManager deck.
		SMERCENARY _target = MonoSingleton<UserInfo>.Instance.HaveMercenary[TargetMercPosx];

		MonoSingleton<UnitManager>.Instance.ChangeMercenary(ReleaseMercPosx, TargetMercPosx);
		MonoSingleton<UserInfo>.Instance.UseMercenaryKey[TargetSlot-1] = TargetMercPosx;

		// Marks the incoming mercenary as used in the current deck's bit of iDeckBit. The released
		// one, if any (255 means none), has that bit cleared below.
		Utility.SetBit(MonoSingleton<TempStorage>.Instance.DeckIndex, ref _target.iDeckBit, true);

		MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[TargetSlot-1].iMercIndex = _target.iMercIndex;
		MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[TargetSlot-1].iPosx = TargetMercPosx;
		MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[TargetSlot-1].iUsePosx = TargetSlot;


		SMERCENARY _release;
		if (ReleaseMercPosx != 255 && MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(ReleaseMercPosx, out _release))
		{
			Utility.SetBit(MonoSingleton<TempStorage>.Instance.DeckIndex, ref _release.iDeckBit, false);
		}
		
		UpdateUseMercenaryList(TargetSlot - 1, MonoSingleton<TempStorage>.Instance.DeckIndex);

		// Updates the selection marks in the owned list. CheckHaveMercenaryList ignores 255, so an
		// empty release changes nothing there.
		_scMyMerc.CheckHaveMercenaryList(ReleaseMercPosx, false);
		_scMyMerc.CheckHaveMercenaryList(TargetMercPosx, true);
		
		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>().ClearPrefab();

		//메르세나리 장착 튜토리얼
		if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERCENARY))
		{
			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_7_Mercenary", SendMessageOptions.RequireReceiver);
		}

	}

	public void ReceiveSetMoveMercenary(byte TargetSlot, byte TargetMercPosx, byte MoveSlot, byte MoveMercPosx)
	{
		// Writes both slots first. MoveMercPosx 255 means the source slot becomes empty, and its
		// GameManager entry is zeroed, because that deck uses 0 where UseMercenaryKey uses 255.
		MonoSingleton<UserInfo>.Instance.UseMercenaryKey[TargetSlot-1] = TargetMercPosx;
		MonoSingleton<UserInfo>.Instance.UseMercenaryKey[MoveSlot-1] = MoveMercPosx;

		SMERCENARY _target = MonoSingleton<UserInfo>.Instance.HaveMercenary[TargetMercPosx];
		SMERCENARY _move = null;
		if(MoveMercPosx != 255)
		{
			_move = MonoSingleton<UserInfo>.Instance.HaveMercenary[MoveMercPosx];
		}


		MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[TargetSlot-1].iMercIndex = _target.iMercIndex;
		MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[TargetSlot-1].iPosx = TargetMercPosx;
		MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[TargetSlot-1].iUsePosx = TargetSlot;
		
		if(_move != null)
		{
			MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[MoveSlot-1].iMercIndex = _move.iMercIndex;
			MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[MoveSlot-1].iPosx = MoveMercPosx;
			MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[MoveSlot-1].iUsePosx = MoveSlot;
		}
		else
		{
			MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[MoveSlot-1].iMercIndex = 0;
			MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[MoveSlot-1].iPosx = 0;
			MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[MoveSlot-1].iUsePosx = 0;
		}


		
		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>().ClearPrefab();
		// A move touches two slots, so every slot of every deck is refreshed.
		UpdateUseMercenaryList();
	}


	public void UnSelectMode()
	{
		_goSelect.SetActive(false);
	}

	
	public void ReceiveSetOutMercenary(byte ReleaseSlot, byte ReleaseMercPosx)
	{
		MonoSingleton<UnitManager>.Instance.DeleteMercenary(ReleaseMercPosx);

		// ReleaseSlot is 1-based. The slot is emptied with 255 in UseMercenaryKey and zeros in the
		// GameManager deck.
		int Slot = ReleaseSlot - 1;
		MonoSingleton<UserInfo>.Instance.UseMercenaryKey[Slot] = 255;

		MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[Slot].iMercIndex = 0;
		MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[Slot].iPosx = 0;
		MonoSingleton<GameManager>.Instance.GetMercDeck().sUseMerc[Slot].iUsePosx = 0;

		// The released mercenary must still be owned, or the lookup throws. Its bit for the
		// current deck is cleared.
		SMERCENARY _release = MonoSingleton<UserInfo>.Instance.HaveMercenary[ReleaseMercPosx];
		Utility.SetBit(MonoSingleton<TempStorage>.Instance.DeckIndex, ref _release.iDeckBit, false);


		UpdateUseMercenaryList(Slot, MonoSingleton<TempStorage>.Instance.DeckIndex);


		_scMyMerc.CheckHaveMercenaryList(ReleaseMercPosx, false);
	}


	public void ReceiveSellMercenary(byte SellMercPosx, int TotalGold, bool deleteMerc = false)
	{
		// When deleteMerc is false, the detail panel is also cleared and closed.
		if (!deleteMerc)
		{
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>().ClearPrefab();
			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO, true);
		}

		if (MonoSingleton<UserInfo>.Instance.HaveMercenary.ContainsKey(SellMercPosx))
		{
			MonoSingleton<UserInfo>.Instance.HaveMercenary.Remove(SellMercPosx);
		}

		_scMyMerc.DeleteSellMercenary(SellMercPosx);

		// Gold is updated only when a UICashItemInfo sits on this same object.
		UICashItemInfo _itmeInfo = gameObject.GetComponent<UICashItemInfo>();
		if (_itmeInfo != null)	_itmeInfo.UpdateGold(TotalGold);

	}
	
	public void ReceiveUpdateMercenary()
	{
		_scMyMerc.UpdateHaveMercenaryList();
		// Refreshes the owned list first, then all deck portraits.
		UpdateUseMercenaryList();
	}

}
