/*
 * Shows every owned mercenary as a portrait in a scrolling grid. Portraits are keyed by the
 * mercenary's position byte in _havePortraitMercenary, so each mercenary gets one portrait that is
 * reused across refreshes. Sort order is carried by each portrait's object name, set from
 * Utility.GetName_forSorting before the grid is repositioned. Sort direction and sort type persist
 * in PlayerPrefs and are reloaded on enable. UILobby_Mercenary_Info calls in to refresh, mark or
 * delete portraits after changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using MysticTower;

public class UILobby_MyMercenary : MonoBehaviour {

	[SerializeField]
	private	UILobby_Mercenary_Info	_scInfo;

	[SerializeField]
	private UIGrid					_uiGrid;

	[SerializeField]
	private UIScrollView			_uiScrollView;

	[SerializeField]
	private UILabel					_uiLabelMercenaryCount;

	[SerializeField]
	private GameObject				_goPortraitMercenary_big;

	[SerializeField]
	private UILabel					_uiLabelSortUpDown;
	[SerializeField]
	private UILabel					_uiLabelSortType;

	private bool					_bSortUp;
    private eSortType_Merc          _eSortType;
	private Dictionary<byte, UIPortrait_MercenaryInfo>	_havePortraitMercenary = new Dictionary<byte, UIPortrait_MercenaryInfo>();

	/// <summary>
	/// Tears down the detail panel only while DestroyManager.UIManager is true.
	/// </summary>
	private void OnDestroy()
	{
		if (DestroyManager.UIManager)
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO);
	}

	public void OnDisable()
	{
		_scInfo.UnSelectMode();

		// New marks are dropped when the list is disabled.
		MonoSingleton<UserInfo>.Instance.MercenaryNew.Clear();
	}

	public void OnEnable()
	{
		// The first run defaults to ascending and saves 1. Later runs read 1 as ascending and
		// anything else as descending.
		if (PlayerPrefs.HasKey("Sort_Mercenary"))
			_bSortUp = PlayerPrefs.GetInt("Sort_Mercenary") == 1;
		else
		{
			_bSortUp = true;
			PlayerPrefs.SetInt("Sort_Mercenary", 1);
		}

		if (PlayerPrefs.HasKey("SortType_Mercenary"))
			_eSortType = (eSortType_Merc)PlayerPrefs.GetInt("SortType_Mercenary");
		else
		{
			_eSortType = eSortType_Merc.eNone;
			PlayerPrefs.SetInt("SortType_Mercenary", (int)_eSortType);
		}

		UpdateHaveMercenaryList();

		if(MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERCENARY))
		{
			UILobby_Mercenary_Info info = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_INFO).GetComponent<UILobby_Mercenary_Info>();
			// During the mercenary tutorial, the first grid child becomes the info panel's
			// tfBaseMerc before the step message is sent.
			info.tfBaseMerc = _uiGrid.GetChild(0);


			MonoSingleton<TutorialManager>.Instance.SendMessage("Step_2_Mercenary", SendMessageOptions.RequireReceiver);
		}
	}

	private void UpdateList()
	{
		// Only renames existing portraits, so every owned mercenary must already have one, or the
		// lookup throws.
		foreach(SMERCENARY _data in MonoSingleton<UserInfo>.Instance.HaveMercenary.Values)
		{
			GameObject _obj = _havePortraitMercenary[_data.iPosx].gameObject;
			_obj.name = Utility.GetName_forSorting(_data, _bSortUp, _eSortType);
		}
		
		_uiGrid.Ascending = _bSortUp;
		_uiGrid.Reposition();
		_uiScrollView.ResetPosition();
		
		UpdateSortUI();
	}
	
	private void UpdateSortUI()
	{
		Utility.UpdateSortUI(_uiLabelSortType, _uiLabelSortUpDown, _bSortUp, _eSortType);
	}

	public void UpdateHaveMercenaryList()
	{

		foreach(SMERCENARY _data in MonoSingleton<UserInfo>.Instance.HaveMercenary.Values)
		{
			GameObject _obj = null;

			// A new mercenary gets a portrait, selected if any deck bit is set and flagged new if
			// it is listed in MercenaryNew. An existing one is refreshed with its new flag turned
			// off.
			if (!_havePortraitMercenary.ContainsKey(_data.iPosx))
			{
				// 존재하지 않으면 새로 생성
				_obj = NGUITools.AddChild(_uiGrid.gameObject, _goPortraitMercenary_big);
				UIPortrait_MercenaryInfo script = _obj.GetComponent<UIPortrait_MercenaryInfo>();
				if (script != null)
				{
					script.SetMercenary(_data.iPosx, false);
					_havePortraitMercenary.Add(_data.iPosx, script);

					if(_data.iDeckBit > 0) script.SetSelect(true);
					script.ShowNew(MonoSingleton<UserInfo>.Instance.MercenaryNew.Contains(_data.iPosx));
				}
			}
			else
			{
				// 있으면 상태 업데이트
				_havePortraitMercenary[_data.iPosx].SetMercenary(_data.iPosx, false);
				_havePortraitMercenary[_data.iPosx].ShowNew(false);
				_obj = _havePortraitMercenary[_data.iPosx].gameObject;
			}

			
			_obj.name = Utility.GetName_forSorting(_data, _bSortUp, _eSortType);
		}
		_uiGrid.Ascending = _bSortUp;
		_uiGrid.Reposition();

		UpdateSortUI();

		UpdateMercenaryCount();


		// Because the set is cleared here, the new flag appears only on the refresh that first
		// creates a portrait.
		MonoSingleton<UserInfo>.Instance.MercenaryNew.Clear();
	}


	public void CheckHaveMercenaryList(byte key, bool bSelect)
	{
		if (key == 255)	return;

		if (_havePortraitMercenary.ContainsKey(key))
		{
			_havePortraitMercenary[key].SetSelect(bSelect);
		}

		if(MonoSingleton<UserInfo>.Instance.HaveMercenary.ContainsKey(key))
		{
			SMERCENARY _data = MonoSingleton<UserInfo>.Instance.HaveMercenary[key];
			_havePortraitMercenary[key].SetMercenary(_data.iPosx, false);
		}
	}

	public void UpdateMercenaryCount()
	{
		StringBuilder sbuf = new StringBuilder();
		
		// Shows the owned count against a fixed 100; for example, 37 owned mercenaries read as the
		// label followed by "37 / 100".
		sbuf.AppendFormat("{0} {1} / 100", TextTranslation.GetText(T_ID.WORD_HAVE_MERCENARY), MonoSingleton<UserInfo>.Instance.HaveMercenary.Count);

		_uiLabelMercenaryCount.text = sbuf.ToString();
	}


	/* BTN */
	/// 오름차순 내림차순
	public void BtnClick_SortUpDown()
	{
		_bSortUp = !_bSortUp;
		PlayerPrefs.SetInt("Sort_Mercenary", _bSortUp ? 1 : 0);

		UpdateList();
	}
	
	public void BtnClick_SortType()
	{
		// Steps to the next sort type and wraps from eEnd back to eNone. The choice is saved
		// before the portraits are renamed.
		_eSortType++;
		if (_eSortType == eSortType_Merc.eEnd)
			_eSortType = eSortType_Merc.eNone;
		
		PlayerPrefs.SetInt("SortType_Mercenary", (int)_eSortType);

		UpdateList();
	}


	public void DeleteSellMercenary(byte SellMercPosx)
	{
		if (_havePortraitMercenary.ContainsKey(SellMercPosx))
		{
			// DestroyImmediate removes the child now. Destroy would wait until the end of the
			// frame, and Reposition would still lay out the sold portrait.
			DestroyImmediate(_havePortraitMercenary[SellMercPosx].gameObject);
			_havePortraitMercenary.Remove(SellMercPosx);
			_uiGrid.Reposition();
		}
		UpdateMercenaryCount();
	}
}
