/*
 * Runs the mercenary promotion screen. SetMainMercenary shows the chosen main mercenary as a big
 * portrait and looks up its gold cost. The grid then lists candidate material mercenaries of the
 * same job and grade, and clicking one makes it the material. BtnTouchEnchant checks the selection
 * and the gold, then hands both posx values to the confirmation box. OnEnable starts a coroutine
 * that waits until SetMainMercenary clears _bStart, because the list filter reads _Merc, which
 * that call fills in. The sort direction and sort type are kept in PlayerPrefs, and each
 * portrait's name is rebuilt from them before the grid repositions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class UILobby_Mercenary_Promote : MonoBehaviour {

	#region ----- SerializeField
	[SerializeField] UIGrid _uiGrid;
	[SerializeField] UIScrollView _uiScrollView;

	[SerializeField] GameObject _goPortraitMercenary_big;
	[SerializeField] UILabel _uiLabelSortUpDown;
	[SerializeField] UILabel _uiLabelSortType;

	[SerializeField] UILabel _uiLabelMercenaryCount;

	[SerializeField] UISprite _uiSpriteStar;
	[SerializeField] UILabel _uiLabelPromoteMercName;
	[SerializeField] UILabel _uiLabelPromoteMercSubName;
	[SerializeField] UILabel _uiLabelEnchantGold;

	[SerializeField] GameObject _goMain;
	[SerializeField] GameObject _goSub;
	#endregion

	#region ----- Private
	/// <summary>
	/// These two fields mirror the PlayerPrefs keys "Sort_Mercenary" (1 means ascending) and
	/// "SortType_Mercenary". They are loaded in OnEnable and written back whenever a sort button
	/// changes them.
	/// </summary>
	bool _bSortUp;
	eSortType_Merc _eSortType;
	/// <summary>
	/// This is the gold cost of promoting the main mercenary, taken from the first promote table
	/// row that matches its grade and rarity. It keeps its earlier value when no row matches.
	/// </summary>
	int _rqGold = 0;

	/// <summary>
	/// This holds the record of the main mercenary. UpdateHaveMercenaryList reads its job and grade
	/// to decide which owned mercenaries can be used as material.
	/// </summary>
	MysticTower.SMERCENARY _Merc;

	GameObject _goMainMercenary;
	GameObject _goSubMercenary;
	GameObject _goTargetMercenary;

	/// <summary>
	/// Grid portraits are keyed by mercenary posx, so a refresh updates an existing portrait
	/// instead of creating a second one. Entries leave this map only through
	/// ReceiveDeleteMercenary.
	/// </summary>
	Dictionary<byte, UIPortrait_MercenaryInfo> _havePortraitMercenary = new Dictionary<byte, UIPortrait_MercenaryInfo>();

	/// <summary>
	/// 0xff marks "nothing chosen". ReleaseSubMerc, ReceiveDeleteMercenary and a repeat click in
	/// BtnTouchSelect set the material back to it.
	/// </summary>
	byte _MainMercenaryByte = 0xff;	// 대상 용병의 posx(레벨업 최종결과를 표시)
    byte _SubMercenaryByte = 0xff;	// 재료 용병의 posx
	#endregion

	/// <summary>
	/// This stays true until SetMainMercenary has run. OnDisable sets it back so that the next
	/// activation waits for a new main mercenary again.
	/// </summary>
	bool _bStart = true;	// Set Portrait

	
	#region ----- OnEnable, OnDisable
	/// <summary>
	/// If a sort key is missing, this writes the default (ascending, eNone) so that later reads
	/// find a stored value.
	/// </summary>
	void OnEnable()
	{
		if(PlayerPrefs.HasKey("Sort_Mercenary")){
			_bSortUp = (PlayerPrefs.GetInt("Sort_Mercenary") == 1);
		} else {
			_bSortUp = true;
			PlayerPrefs.SetInt("Sort_Mercenary", 1);
		}
		
		if(PlayerPrefs.HasKey("SortType_Mercenary")){
			_eSortType = (eSortType_Merc)PlayerPrefs.GetInt("SortType_Mercenary");
		} else {
			_eSortType = eSortType_Merc.eNone;
			PlayerPrefs.SetInt("SortType_Mercenary", (int)_eSortType);
		}

		// The list can't be built yet, because _Merc may not be set. The coroutine polls each
		// frame until SetMainMercenary clears _bStart.
		StartCoroutine(UpdateList_Coroutine());
	}
	
	/// <summary>
	/// 이 오브젝트가 비활성화되면 호출
	/// </summary>
	void OnDisable()
	{
		_bStart = true;

		// When this panel closes, the detail info panel is refreshed for the main mercenary's posx
		// and its viewport is reset.
		UILobby_Mercenary_Detail_Info PanelInfo = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>() as UILobby_Mercenary_Detail_Info;

		if(PanelInfo != null){
			PanelInfo.UpdateMercenary(_MainMercenaryByte);
            PanelInfo.ResetViewPort();
		}
	}
	
	IEnumerator UpdateList_Coroutine()
	{
		while(_bStart)
		{
			yield return null;
		}
		
		UpdateHaveMercenaryList();
	}
	#endregion

	/// <summary>
	/// This replaces any earlier main portrait. It does nothing visible if the posx isn't owned,
	/// but _bStart is still cleared, so the waiting list build goes ahead.
	/// </summary>
	public void SetMainMercenary(byte _iPosX)
	{
		if(_goMainMercenary != null){
			Destroy(_goMainMercenary);
		}

		if(MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_iPosX, out _Merc))
		{
			GameObject goMercenary = NGUITools.AddChild(_goMain, _goPortraitMercenary_big);
			UIPortrait_MercenaryInfo portraitMercenary = goMercenary.GetComponent<UIPortrait_MercenaryInfo>();

			if(portraitMercenary != null){
				portraitMercenary.SetMercenary(_iPosX, false);
                portraitMercenary.HideMedal();
				_MainMercenaryByte = _iPosX;
				_goMainMercenary = goMercenary;
            }

			// Removing the button, collider and message components makes the big portrait
			// display-only, so a click on it doesn't reach the selection handlers.
			Destroy(goMercenary.GetComponent<UIButton>());
            Destroy(goMercenary.GetComponent<BoxCollider>());
			Destroy(goMercenary.GetComponent<UIButtonMessage>());

			MercenaryInfo infoMercenary = tb_merc.GetMercenaryInfo(_Merc.iMercIndex);
			
            // Sprite names are numbered from one and padded to two digits. For example,
            // grade_current 2 gives "img_star_r_03".
            _uiSpriteStar.spriteName = string.Format("img_star_r_{0:00}", infoMercenary.grade_current + 1);
            _uiSpriteStar.MakePixelPerfect();
			
			MercNameInfo nameMercenary = tb_text_merc.GetMercName(_Merc.iMercIndex);
			
            _uiLabelPromoteMercName.text = nameMercenary.name;
			_uiLabelPromoteMercName.color = UtilityColor.GetGradeColor(infoMercenary.grade_current + 1);

			_uiLabelPromoteMercSubName.text = nameMercenary.subName;
			_uiLabelPromoteMercSubName.color = UtilityColor.GetGradeColor_Sub(infoMercenary.grade_current + 1);
			
			// The cost is the first promote row whose grade and rarity both match. If no row
			// matches, the label and _rqGold keep their earlier values.
			foreach(PromoteInfo rqGold in tb_promote.GetDictionary.Values){
				if(rqGold.byGrade != infoMercenary.grade_current) continue;
				if(rqGold.byRarity != (byte)infoMercenary.rarity)  continue;
				
				_uiLabelEnchantGold.text = Utility.InsertComma(rqGold.nRq_gold);
				_rqGold = rqGold.nRq_gold;
				break;
			}
		}

		_bStart = false;	// 최초 1회
	}

	/// <summary>
	/// This builds or refreshes the candidate grid from every owned mercenary except the main one.
	/// It then sorts the grid, scrolls back to the top, and updates the sort labels and the count.
	/// </summary>
	public void UpdateHaveMercenaryList()
	{
        MercenaryInfo infoMercenary = tb_merc.GetMercenaryInfo(_Merc.iMercIndex);

        foreach (MysticTower.SMERCENARY item in MonoSingleton<UserInfo>.Instance.HaveMercenary.Values)
        {
			#region 같은 등급만 필터.
            if (item.iPosx == _MainMercenaryByte) continue;	// 대상 용병.

            MercenaryInfo infoHave = tb_merc.GetMercenaryInfo(item.iMercIndex);
            if (infoHave != null)
            {
                // Only mercenaries of type 2 with the main mercenary's job and current grade are
                // kept. A mercenary with no table entry skips this filter and is listed.
                if (infoHave.type != 2) continue;
                if (infoMercenary.job != infoHave.job) continue;
                if (infoMercenary.grade_current != infoHave.grade_current) continue;
            }
			#endregion
			
            GameObject goMercenary = null;
			// A new portrait is created only for a posx not seen before. Known ones are refreshed
			// in place so that the grid doesn't get duplicates.
			if (!_havePortraitMercenary.ContainsKey(item.iPosx))
			{
				goMercenary = Instantiate(_goPortraitMercenary_big) as GameObject;

	            UIPortrait_MercenaryInfo portraitMercenary = goMercenary.GetComponent<UIPortrait_MercenaryInfo>();
	            if (portraitMercenary != null)
	            {
	                portraitMercenary.SetMercenary(item.iPosx, false);
					_havePortraitMercenary.Add(item.iPosx, portraitMercenary);

					// A mercenary with any deck bit set starts out drawn as selected.
					if(item.iDeckBit > 0)
						portraitMercenary.SetSelect(true);

					portraitMercenary.ShowNew(MonoSingleton<UserInfo>.Instance.MercenaryNew.Contains(item.iPosx));
	            }
				
	            goMercenary.transform.parent = this._uiGrid.transform;
	            goMercenary.transform.localScale = Vector3.one;
			}else{
	            _havePortraitMercenary[item.iPosx].SetMercenary(item.iPosx, false);
				_havePortraitMercenary[item.iPosx].ShowNew(MonoSingleton<UserInfo>.Instance.MercenaryNew.Contains(item.iPosx));
				goMercenary = _havePortraitMercenary[item.iPosx].gameObject;
			}
			
			// The name is recomputed from the current sort direction and type on every pass,
			// before the grid is repositioned.
			goMercenary.name = Utility.GetName_forSorting(item, _bSortUp, _eSortType);
		}

        this._uiGrid.Ascending = _bSortUp;
        this._uiGrid.Reposition();

		_uiScrollView.verticalScrollBar.value = 1.0f;	// 선택하자마자 oldDragAmount 값이 달라지므로 ResetPosition을 할 수 없음. 따라서 scrollBar의 값을 강제 셋.
		_uiScrollView.ResetPosition();

        UpdateSortUI();
        UpdateMercenaryCount();
	}

	/// <summary>
	/// This re-sorts only the portraits already in the map, without filtering again or adding new
	/// ones. Every posx in the map must still be in HaveMercenary, or the indexer throws.
	/// </summary>
	void UpdateList()
	{
		foreach(UIPortrait_MercenaryInfo portraitMercenary in _havePortraitMercenary.Values){
			GameObject goMerc = portraitMercenary.gameObject;
			MysticTower.SMERCENARY userMercenary = MonoSingleton<UserInfo>.Instance.HaveMercenary[portraitMercenary.MercPosX];

			goMerc.name = Utility.GetName_forSorting(userMercenary, _bSortUp, _eSortType);
		}

        this._uiGrid.Ascending = _bSortUp;
        this._uiGrid.Reposition();

		_uiScrollView.verticalScrollBar.value = 1.0f;	// 선택하자마자 oldDragAmount 값이 달라지므로 ResetPosition을 할 수 없음. 따라서 scrollBar의 값을 강제 셋.
		_uiScrollView.ResetPosition();

		UpdateSortUI();
	}
	
    void UpdateSortUI()
    {
        Utility.UpdateSortUI(_uiLabelSortType, _uiLabelSortUpDown, _bSortUp, _eSortType);
    }
	
	/// <summary>
	/// The number shown is the grid's child count, so it only matches the candidates once removed
	/// portraits are really gone. That is why ReceiveDeleteMercenary uses DestroyImmediate.
	/// </summary>
	public void UpdateMercenaryCount()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat(TextTranslation.GetText(T_ID.NOTE_MERC_PROMOTE_COUNT), _uiGrid.transform.childCount);
		_uiLabelMercenaryCount.text = sb.ToString();
	}
	
	/// <summary>
	/// This is called once for each consumed mercenary after a promotion. Each call also clears the
	/// material portrait and selection, even when the posx isn't in the grid.
	/// </summary>
	public void ReceiveDeleteMercenary(byte DeleteMercPosx)
	{
		if(_havePortraitMercenary.ContainsKey(DeleteMercPosx)){
			// Destroy would leave the child in place until the end of the frame, so Reposition and
			// childCount would still count it.
			DestroyImmediate(_havePortraitMercenary[DeleteMercPosx].gameObject);	// 파괴되고 position 정렬하기 위해
			_havePortraitMercenary.Remove(DeleteMercPosx);
			_uiGrid.Reposition();
		}
		
		if(_goSubMercenary != null){
			Destroy(_goSubMercenary);
		}
		
		_SubMercenaryByte = 0xff;
	}

	public void BtnTouchClose()
    {
		// ReturnBack is sent to the components on this GameObject. DontRequireReceiver keeps the
		// call quiet when none of them handles it.
		SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);	// Main 씬에서 호출
		
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_PROMOTE, true);
	}
	
	#region ----- SortUpDown, SortType
	public void BtnClick_SortUpDown()
    {
		// The direction flips and is saved as 1 or 0. UpdateList then re-sorts the portraits that
		// are already shown.
		_bSortUp = !_bSortUp;
		
		PlayerPrefs.SetInt("Sort_Mercenary", (_bSortUp)? 1 : 0);
		
		UpdateList();
	}
	
	public void BtnClick_SortType()
    {
		// The sort type steps to the next enum value and wraps: the value just before eEnd moves
		// on to eEnd and is replaced with eNone.
		_eSortType++;
		if(_eSortType == eSortType_Merc.eEnd)
			_eSortType = eSortType_Merc.eNone;
		
		PlayerPrefs.SetInt("SortType_Mercenary", (int)_eSortType);
			
		UpdateList();
	}
	#endregion
	
	/// <summary>
	/// This clears the material portrait and its highlight in the grid and resets the shown cost to
	/// "0". _goTargetMercenary still points at the old portrait.
	/// </summary>
	public void ReleaseSubMerc()
    {
		if(_goSubMercenary != null)
            Destroy(_goSubMercenary);
		
		if(_goTargetMercenary != null)
			_goTargetMercenary.GetComponent<UIPortrait_MercenaryInfo>().SetSelect(false);
		
		_SubMercenaryByte = 0xff;
		
		_uiLabelEnchantGold.text = "0";
	}
	
	/// <summary>
	/// Each click first removes the current material portrait and its highlight. Clicking a
	/// different candidate then selects it, while clicking the current material again only
	/// deselects it.
	/// </summary>
	public void BtnTouchSelect(GameObject obj)
    {
		if(_goSubMercenary != null)
			Destroy(_goSubMercenary);

		UIPortrait_MercenaryInfo portraitMercenary = obj.GetComponent<UIPortrait_MercenaryInfo>();
		
		if(portraitMercenary != null){
			if(_goTargetMercenary != null)
				_goTargetMercenary.GetComponent<UIPortrait_MercenaryInfo>().SetSelect(false);
			
			// 같은 것을 선택한 경우.
			if(portraitMercenary.MercPosX == _SubMercenaryByte){
				// At this point the material portrait is already destroyed and the highlight
				// removed, so clearing the posx and the cost finishes the deselect.
				_SubMercenaryByte = 0xff;
				
				_uiLabelEnchantGold.text = "0";
				
				// toggle
				return;
			}

			// The grid portrait is highlighted and remembered as the target, even if the posx
			// lookup below fails.
			portraitMercenary.SetSelect(true);
			_goTargetMercenary = portraitMercenary.gameObject;

			MysticTower.SMERCENARY MercenaryData;
			
			if(MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(portraitMercenary.MercPosX, out MercenaryData))
			{
				GameObject goMercenary = NGUITools.AddChild(_goSub, _goPortraitMercenary_big);
				UIPortrait_MercenaryInfo portraitMercenary2 = goMercenary.GetComponent<UIPortrait_MercenaryInfo>();

				if(portraitMercenary2 != null){
					portraitMercenary2.SetMercenary(portraitMercenary.MercPosX, false);
                    portraitMercenary2.HideMedal();
					_SubMercenaryByte = portraitMercenary.MercPosX;
					// The cost is shown only once a material is chosen, using the _rqGold value
					// found by SetMainMercenary.
					_uiLabelEnchantGold.text = Utility.InsertComma(_rqGold);
				
					Destroy(goMercenary.GetComponent<UIButton>());
                    Destroy(goMercenary.GetComponent<BoxCollider>());
					Destroy(goMercenary.GetComponent<UIButtonMessage>());
					
					_goSubMercenary = goMercenary;
				}
			}
		}
	}

	/// <summary>
	/// The checks run in order: target chosen, material portrait present, and gold at least
	/// _rqGold. Only after all three does the confirmation panel open.
	/// </summary>
	public void BtnTouchEnchant()
    {
		if (_goTargetMercenary == null)
        {
			return;
		}

		if(_goSubMercenary == null)
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, 
				TextTranslation.GetText(T_ID.MSG_SELECT_MATERIAL_MERC), null);
			return;
		}

		// _rqGold is set by SetMainMercenary from the promote table.
		if(_rqGold > MonoSingleton<UserInfo>.Instance.CashInfo.iGold)
		{
            MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty,
				TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_GOLD), null);
			return;
		}

		GameObject goPanel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_PROMOTE_MSGBOX, null).gameObject;
		UILobby_Mercenary_Promote_Msgbox Msgbox = goPanel.GetComponent<UILobby_Mercenary_Promote_Msgbox>() as UILobby_Mercenary_Promote_Msgbox;
		
		if (Msgbox != null)
		{
			// The gold is passed as the label's formatted text, so the box shows exactly the
			// string on this screen.
			Msgbox.SetMercenary(_MainMercenaryByte, _SubMercenaryByte, _uiLabelEnchantGold.text);
		}
	}
}
