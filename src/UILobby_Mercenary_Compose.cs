/*
 * Runs the mercenary compose screen. SetMainMercenary fixes the main mercenary, the grid offers
 * matching candidates, and tapping a candidate makes it the sub mercenary for BtnTouchCompose.
 * OnEnable loads the sort settings from PlayerPrefs and starts a coroutine that waits for
 * SetMainMercenary to clear _bStart, because the candidate filter depends on the main mercenary's
 * position and grade. Grid portraits are cached by position, so a rebuild reuses them, and a sort
 * change only renames and repositions them. Composing opens the confirmation message box with both
 * positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MysticTower;

public class UILobby_Mercenary_Compose : MonoBehaviour {

	[SerializeField]		UIGrid				_uiGrid;
	[SerializeField]		UIScrollView			_uiScrollView;

	[SerializeField]		GameObject			_goPortraitMercenary_big;

	[SerializeField]		UILabel				_uiLabelSortUpDown;
	[SerializeField]		UILabel				_uiLabelSortType;
	[SerializeField]		UILabel				_uiLabelMercenaryCount;
	[SerializeField]		UIButton				_uiButtonStart;

	[SerializeField]		GameObject			_goMain;
	[SerializeField]		GameObject			_goSub;
    [SerializeField]        UISprite            _uiSpriteStar;

	/// <summary>
	/// Sort direction and type, saved under "Sort_Mercenary" and "SortType_Mercenary" and restored
	/// on each enable.
	/// </summary>
	bool				_bSortUp;
	eSortType_Merc		_eSortType;

	/// <summary>
	/// Grid portraits keyed by mercenary position; entries are only ever added, so a portrait stays
	/// once it is created.
	/// </summary>
	Dictionary	<byte, UIPortrait_MercenaryInfo>	_havePortraitMercenary		= new Dictionary<byte, UIPortrait_MercenaryInfo>();
    

	/// <summary>
	/// Display copies shown in the main and sub slots.
	/// </summary>
	GameObject						_goMainMercenary		= null;
	GameObject						_goSubMercenary			= null;

	/// <summary>
	/// Grid portrait currently marked as the selected sub mercenary.
	/// </summary>
	GameObject						_goTargetMercenary		= null;

	/// <summary>
	/// 255 marks an empty slot or, for the grade, no main grade yet.
	/// </summary>
	byte							_MainMercenaryByte		= 255;
	byte							_SubMercenaryByte		= 255;
    byte                            _byMainGrade            = 255;
    /// <summary>
    /// Holds the list coroutine until SetMainMercenary runs; OnDisable sets it again for the next
    /// opening.
    /// </summary>
    private bool                    _bStart                 = true;
    

    private void OnEnable()
    {
        // Missing keys default to ascending and eNone and are written back, so later reads find
        // them.
        if( PlayerPrefs.HasKey( "Sort_Mercenary" ) )
        {
            _bSortUp = PlayerPrefs.GetInt( "Sort_Mercenary" ) == 1 ? true : false;
        }
        else
        {
            _bSortUp = true;
            PlayerPrefs.SetInt( "Sort_Mercenary", 1 );
        }


        if( PlayerPrefs.HasKey( "SortType_Mercenary" ) )
        {
            _eSortType = (eSortType_Merc)PlayerPrefs.GetInt( "SortType_Mercenary" );
        }
        else
        {
            _eSortType = eSortType_Merc.eNone;
            PlayerPrefs.SetInt( "SortType_Mercenary", ( int )_eSortType );
        }
        

        StartCoroutine( UpdateList_Coroutine() );
    }

    void OnDisable()
    {
        _bStart = true;
    }

    IEnumerator UpdateList_Coroutine()
    {
        while (_bStart) yield return null;

        UpdateHaveMercenaryList();
    }

	public void SetMainMercenary( byte _iPosX )
	{
		// Any earlier main portrait is destroyed so only one sits under _goMain.
		if( _goMainMercenary != null )
		{
			Destroy( _goMainMercenary );
		}

        SMERCENARY mercenary;
        if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_iPosX, out mercenary))
        {
			GameObject	l_goObj	= NGUITools.AddChild( _goMain, _goPortraitMercenary_big );
			UIPortrait_MercenaryInfo	l_scPortraitMercenaryInfo = l_goObj.GetComponent<UIPortrait_MercenaryInfo>();
			if( l_scPortraitMercenaryInfo != null )
			{
				l_scPortraitMercenaryInfo.SetMercenary( _iPosX, false );
				l_scPortraitMercenaryInfo.HideMedal();

				_MainMercenaryByte = _iPosX;

				_goMainMercenary = l_goObj;

                // A main mercenary with an enchant count of 5 or more disables the start button.
                if( MonoSingleton<UserInfo>.Instance.HaveMercenary[_MainMercenaryByte].iUpCount >= 5 )
				{
					_uiButtonStart.isEnabled = false;
				}
			}

            MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(mercenary.iMercIndex);
            if (mercInfo != null)
            {
                // The stored grade limits the candidate list to mercenaries of the same grade.
                _byMainGrade = mercInfo.grade_current;

                // Star sprite names count from 1 with two digits, e.g. grade 2 gives
                // "img_star_r_03".
                _uiSpriteStar.spriteName = string.Format("img_star_r_{0:00}", (mercInfo.grade_current + 1));
                _uiSpriteStar.MakePixelPerfect();
            }
   
            // Removing the button, collider and message components turns the copy into a display
            // that no longer reacts to taps.
            Destroy(l_goObj.GetComponent<UIButton>());
            Destroy(l_goObj.GetComponent<BoxCollider>());
            Destroy(l_goObj.GetComponent<UIButtonMessage>());
		}

        // Cleared even when the position is not owned, so the waiting list coroutine always goes
        // on.
        _bStart = false;
	}

	public void UpdateHaveMercenaryList()
	{
		foreach( SMERCENARY mercenary in MonoSingleton<UserInfo>.Instance.HaveMercenary.Values )
		{
            // A candidate must be on no deck, not be the main mercenary, be at max level and max
            // enchant, and share the main's grade. A mercenary with no table info skips only the
            // grade check.
            if (mercenary.iDeckBit > 0)
                continue;

			// 메인 용병과 겹치는 것만 걸른다.
			if( _MainMercenaryByte == mercenary.iPosx )
				continue;

            if (mercenary.iLevel < GameSetting.MAX_MERC_LEVEL)
                continue;

            if (mercenary.iUpCount < GameSetting.MAX_ENCHANT_LEVEL)
				continue;

            MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(mercenary.iMercIndex);
            if (mercInfo != null)
            {
                if (_byMainGrade != mercInfo.grade_current)
                    continue;
            }
            


			GameObject	l_goObj	= null;

			// A new portrait is created once and cached; a known one is refreshed in place.
			if( _havePortraitMercenary.ContainsKey( mercenary.iPosx ) == false )
			{
				l_goObj	= NGUITools.AddChild( _uiGrid.gameObject, _goPortraitMercenary_big );
				UIPortrait_MercenaryInfo	l_scMercenaryInfo = l_goObj.GetComponent<UIPortrait_MercenaryInfo>();
				if( l_scMercenaryInfo != null )
				{
					l_scMercenaryInfo.SetMercenary( mercenary.iPosx, false );

					_havePortraitMercenary.Add( mercenary.iPosx, l_scMercenaryInfo );

					if( mercenary.iDeckBit > 0 )
					{
						l_scMercenaryInfo.SetSelect( true );
					}

					l_scMercenaryInfo.ShowNew( MonoSingleton<UserInfo>.Instance.MercenaryNew.Contains( mercenary.iPosx ) );
				}
			}
			else
			{
				_havePortraitMercenary[mercenary.iPosx].SetMercenary( mercenary.iPosx, false );
				_havePortraitMercenary[mercenary.iPosx].ShowNew( MonoSingleton<UserInfo>.Instance.MercenaryNew.Contains( mercenary.iPosx ) );

				l_goObj	= _havePortraitMercenary[mercenary.iPosx].gameObject;
			}

			// The name is rebuilt from the current sort settings before the grid repositions.
			l_goObj.name			= Utility.GetName_forSorting( mercenary, _bSortUp, _eSortType );
		}

		_uiGrid.Ascending = _bSortUp;
		_uiGrid.Reposition();

        _uiScrollView.verticalScrollBar.value = 1.0f;
		_uiScrollView.ResetPosition();

		UpdateSortUI();

		UpdateMercenaryCount();

	}

	void UpdateList()
	{
		// Sorting touches only the cached portraits: their names are rebuilt and the grid
		// repositioned, with no new filtering.
		foreach( UIPortrait_MercenaryInfo portrait in _havePortraitMercenary.Values )
		{
			GameObject	l_goObj	= portrait.gameObject;;
			SMERCENARY	l_sMercenary		= MonoSingleton<UserInfo>.Instance.HaveMercenary[portrait.MercPosX];
			l_goObj.name			= Utility.GetName_forSorting( l_sMercenary, _bSortUp, _eSortType );
		}

		_uiGrid.Ascending = _bSortUp;
		_uiGrid.Reposition();

        _uiScrollView.verticalScrollBar.value = 1.0f;
		_uiScrollView.ResetPosition();

		UpdateSortUI();
	}

	public void UpdateMercenaryCount()
	{
		StringBuilder	l_stringBuilder	= new StringBuilder();
		// The label shows the owned count against a fixed 100, e.g. "... 37 / 100".
		l_stringBuilder.AppendFormat("{0} {1} / 100", TextTranslation.GetText( T_ID.WORD_HAVE_MERCENARY ), MonoSingleton<UserInfo>.Instance.HaveMercenary.Count);
		_uiLabelMercenaryCount.text = l_stringBuilder.ToString();
	}

	void UpdateSortUI()
	{
		Utility.UpdateSortUI( _uiLabelSortType, _uiLabelSortUpDown, _bSortUp, _eSortType );
	}

	public void BtnTouchClose()
	{
		SendMessage( "ReturnBack", SendMessageOptions.DontRequireReceiver );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_MERCENARY_COMPOSE, true );
	}

	public void BtnClick_SortUpDown()
	{
		_bSortUp = !_bSortUp;
		PlayerPrefs.SetInt( "Sort_Mercenary", _bSortUp ? 1 : 0 );
		UpdateList();
	}

	public void BtnClick_SortType()
	{
		// Steps to the next sort type; reaching eEnd wraps to eNone, so eEnd is never stored.
		_eSortType = (eSortType_Merc)((int)_eSortType + 1);
		if (_eSortType == eSortType_Merc.eEnd)
        {
			_eSortType = eSortType_Merc.eNone;
		}

		PlayerPrefs.SetInt( "SortType_Mercenary", (int)_eSortType );
		UpdateList();
	}

	public void ReleaseSubMerc()
	{
		// Clears the sub slot and the selection, and disables start until another candidate is
		// picked.
		if( _goSubMercenary != null )
		{
			Destroy(_goSubMercenary);
		}

        if(_goTargetMercenary != null)
		{
			_goTargetMercenary.GetComponent<UIPortrait_MercenaryInfo>().SetSelect( false );
		}

		_SubMercenaryByte = 255;

		_uiButtonStart.isEnabled = false;
	}

	public void BtnTouchSelect( GameObject	obj )
	{
		// The old sub portrait is removed first, so a tap either replaces the sub or, when the
		// same one is tapped again, leaves the slot empty.
		if( _goSubMercenary != null )
		{
			Destroy(_goSubMercenary);
		}

		UIPortrait_MercenaryInfo	l_scPortrait = obj.GetComponent<UIPortrait_MercenaryInfo>();
		if( l_scPortrait != null )
		{
			if( _goTargetMercenary != null )
			{
				_goTargetMercenary.GetComponent<UIPortrait_MercenaryInfo>().SetSelect( false );
			}

            // Tapping the current sub again deselects it: its position returns to 255 and start is
            // disabled.
            if(l_scPortrait.MercPosX == _SubMercenaryByte)
			{
				_SubMercenaryByte = 255;

				_uiButtonStart.isEnabled = false;

				return;
			}

			l_scPortrait.SetSelect( true );

			_goTargetMercenary = l_scPortrait.gameObject;

			if( MonoSingleton<UserInfo>.Instance.HaveMercenary.ContainsKey( l_scPortrait.MercPosX ) == true )
			{
				GameObject	l_goObj	= NGUITools.AddChild( _goSub, _goPortraitMercenary_big );
				UIPortrait_MercenaryInfo	l_scMercenaryInfo = l_goObj.GetComponent<UIPortrait_MercenaryInfo>();
				if( l_scMercenaryInfo != null )
				{
					l_scMercenaryInfo.SetMercenary( l_scPortrait.MercPosX, false );
					l_scMercenaryInfo.HideMedal();

					_SubMercenaryByte = l_scPortrait.MercPosX;

					Destroy(l_goObj.GetComponent<UIButton>());
					Destroy(l_goObj.GetComponent<BoxCollider>());
					Destroy(l_goObj.GetComponent<UIButtonMessage>());

					_goSubMercenary = l_goObj;

					// Start is enabled only once a sub portrait has been built.
					_uiButtonStart.isEnabled = true;
				}
			}
		}
	}

	public void BtnTouchCompose()
	{
		// Composing needs both a selected candidate and a sub portrait.
		if( _goTargetMercenary == null )
			return;

		if( _goSubMercenary == null )
			return;

        
        SMERCENARY mercenary;
        if (MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(_SubMercenaryByte, out mercenary))
        {
            MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(mercenary.iMercIndex);
            // A sub whose table type is 2 first shows a red warning, and composing goes on only
            // through that box's callback; any other sub goes straight to ComposeCallBack.
            if (mercInfo != null && mercInfo.type == 2)
            {
                MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty,
                                                             TextTranslation.GetText(T_ID.WARNING_PROMOTE_MERC_COMPOSE),
                                                             UtilityColor.RedColor,
                                                             ComposeCallBack,
                                                             null);
                return;
            }
        }

        ComposeCallBack(null);
    }

    private void ComposeCallBack(GameObject go)
    {
        // Opens the confirmation box with both positions and "0" as the gold text.
        UILobby_Mercenary_Compose_Msgbox scMsgbox = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_COMPOSE_MSGBOX, null).GetComponent<UILobby_Mercenary_Compose_Msgbox>();
        if (scMsgbox != null)
            scMsgbox.SetMercenary(_MainMercenaryByte, _SubMercenaryByte, "0");
    }
}
