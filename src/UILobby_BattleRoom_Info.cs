/*
 * Drives the lobby panel shown before entering a battle: it fills the header, deck tabs, mercenary
 * portraits and stat readout, lets the player pick paid battle buffs, and sends the start request
 * for the chosen mode. One of the Set...Info methods picks the mode (normal, secret, PvP, tower or
 * friend battle), records it in TempStorage.StageType and shows the matching header and start
 * group, and the start handlers later branch on that stored type. Buff choices accumulate in
 * _dicBuff and _sRandomBuff. RequestBattleStart either sends them for purchase first, with
 * ReceiveBuyNormalBuff then sending the stage start, or starts directly. IsSendStart blocks
 * repeated start requests, and the start flag makes the deck-tab handlers ignore clicks until
 * Start has run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MysticTower;
using Nettention.Proud;

public class UILobby_BattleRoom_Info : MonoBehaviour {

	[SerializeField]
	private UIToggle[]	_MercDeck				= new UIToggle[GameSetting.MAX_MERC_DECK_COUNT];
	[SerializeField]
	private UICashItemInfo[] _scTop;

	[SerializeField]
	private GameObject[] _goStart;

	[SerializeField]
	private UILabel _labelFloor;

	[SerializeField]
	private UILabel _labelTowerFloor;

	[SerializeField]
	private UISprite[]	_uiSpriteSkillIcon		= new UISprite[4];
	
	[SerializeField]
	private GameObject _goTeamInfo;

	[SerializeField]
	private UIWindow_CharacterInfo		_window_CharInfo;

	[SerializeField]
	private GameObject	_goMercenaryInfoPrefab;

	[SerializeField]
	private UIToggle[] _uiToggleTab = new UIToggle[2];

	[SerializeField]
	private UIToggle[] _uiToggleRecoommend = new UIToggle[3];

	[SerializeField]
	private UILabel _uiLabelNameInState;

	[SerializeField]
	private UILabel _uiLabelStateName;

	[SerializeField]
	private UILabel _uiLabelState;

	[SerializeField]
	private UISprite[] _uiSpriteRecommend;

	[SerializeField]
	private UILabel[] _uiLabelBuffValue;

	[SerializeField]
	private UILabel[] _uiLabelRecommendGold = new UILabel[3];

	[SerializeField]
	private UISprite _uiSpriteRandomIcon;

	[SerializeField]
	private UILabel _uiLabelRandomIconGold;

	[SerializeField]
	private UISprite _uiSpriteDontTouchArea;

	[SerializeField]
	private UILabel _uiLabelDescription;

	[SerializeField]
	private GameObject _goFormation;

	public Transform tfLeftUI;

	public Transform tfRightUI;

	public Transform tfFormation;

	public Transform tfJoin;
	

	/// <summary>
	/// Four portraits created in Awake, one per child "1".."4" of _goTeamInfo. UpdateMercenaryList
	/// fills them in the order of UseMercenaryKey.
	/// </summary>
	private List<UIWindow_CharacterInfo>	_portrait_MercenaryInfo	= new List<UIWindow_CharacterInfo>();

	/// <summary>
	/// The currently highlighted character window: the player's own window or a mercenary portrait.
	/// OnToolTip_Skill reads it to decide how to interpret an icon name.
	/// </summary>
	private GameObject		_goLastClick;

	/// <summary>
	/// Step counter of the random-buff spin. The value -1 marks that the spin has landed on the
	/// bought buff and the next call should finish.
	/// </summary>
	private int				_nCheckCount;

	/// <summary>
	/// Position in _listBuffType of the next icon the spin shows. It wraps to 0 when it reaches the
	/// list end.
	/// </summary>
	private int				_nCheckIndex;

	/// <summary>
	/// Price of the shop entry whose nBuffOption is 0, which BtnClick_RandomItem compares with the
	/// player's gold.
	/// </summary>
	private int				_nRandomBoxPrice;

	/// <summary>
	/// Running sum of the prices of the normal buffs currently in _dicBuff. RecommendIconClick
	/// keeps it in step with every add and remove.
	/// </summary>
	private int				_nTotalNomalItemPrice;

	/// <summary>
	/// Distinct non-zero buff options from the shop table. These are the icons the random-buff spin
	/// cycles through.
	/// </summary>
	private List<short>		_listBuffType = new List<short>();

	/// <summary>
	/// Selected normal buffs, keyed by buff option with the buff value. The key makes each option
	/// count once toward _nTotalNomalItemPrice.
	/// </summary>
	private Dictionary<short, short> _dicBuff = new Dictionary<short, short>();

	/// <summary>
	/// Random buff returned by the server. An iIndex of 0 is treated as none having been bought.
	/// </summary>
	private SBUFFINFO		_sRandomBuff;

	/// <summary>
	/// Friend index passed to RequestBattleStart, kept so ReceiveBuyNormalBuff can send the same
	/// stage-start request after the buff purchase.
	/// </summary>
	private int				_nSelectFriendIndex;

	/// <summary>
	/// Header that receives gold updates after a purchase.
	/// </summary>
	private UICashItemInfo _scCurrTop;

	/// <summary>
	/// True until Start's delay has passed. While it is true the deck-tab handlers do nothing, and
	/// OnEnable refreshes the list directly instead of through UpdateDeckTab.
	/// </summary>
	private bool start = true;

	/// <summary>
	/// Set once a start request has gone out so the start buttons return early. OnEnable does not
	/// reset it, only Start does.
	/// </summary>
	public bool IsSendStart;

	private void Awake()
	{
		// The shop entry with nBuffOption 0 is the random box: its price is stored and shown.
		// Every other entry contributes its option once to _listBuffType.
		var Enumerator = NormalShopTable.GetDictionary.Values.GetEnumerator();
		while( Enumerator.MoveNext( ) ) {
			if( Enumerator.Current.nBuffOption == 0 ) {
				_nRandomBoxPrice = Enumerator.Current.nPrice;
				_uiLabelRandomIconGold.text = Utility.InsertComma( Enumerator.Current.nPrice );
			}
			else if( !_listBuffType.Contains( ( short )Enumerator.Current.nBuffOption ) ) {
				_listBuffType.Add( Enumerator.Current.nBuffOption );
			}
		}
		
		// The three recommended slots show shop entries 1, 2 and 3. RecommendIconClick parses the
		// clicked icon's name as the same 1-based id.
		for( int i=0; i<3; i++ )
		{
			NormalShopInfo _sInfo = NormalShopTable.GetNormalShopInfo( i + 1 );
			_uiSpriteRecommend[i].spriteName = Utility.GetBuffIconName((EffectType)_sInfo.nBuffOption);
			_uiLabelRecommendGold[i].text = Utility.InsertComma(_sInfo.nPrice);
		}

		for( int i=1; i<=4; i++ )
		{
			// Each portrait prefab is parented under a child named "1" to "4", so the team info
			// object must have those four children.
			Transform _trPrm = _goTeamInfo.transform.FindChild(i.ToString());
			
			GameObject _goPortrait = NGUITools.AddChild(_trPrm.gameObject, _goMercenaryInfoPrefab);
			UIWindow_CharacterInfo _info = _goPortrait.GetComponent<UIWindow_CharacterInfo>();
			_portrait_MercenaryInfo.Add(_info);
		}

		// Formation buff values are always read at index level - 1 = 9, the tenth entry of each
		// option's value array.
		int level = 10;
		// Fills one label per formation 1 to 4. Each label holds three option lines, and a
		// formation missing from the table leaves its label unchanged.
		for( int i=1; i<=4; i++ )
		{
			StringBuilder _sbBuffValue = new StringBuilder();
			FormationBuffInfo _sInfo = tb_formation_buff.GetFormationBuffInfo((byte)i);

			if (_sInfo != null)
			{
				for (int j = 0; j < 3; j++)
				{
					if (j != 0)
						_sbBuffValue.AppendLine();
					// The option type is offset by 30000 to get a format string's text ID.
					// Percent-type effects get their value scaled by the factor b returned from
					// IsEffectPercentType.
					short _sType = _sInfo.optionID[j];

					double b = 0;

					if ( Utility.IsEffectPercentType( _sType, out b ) ) {
						_sbBuffValue.AppendFormat(
							TextTranslation.GetText( 30000 + _sType),
							(float)_sInfo.optionValue[j][level - 1] * b);
					}
					else {
						_sbBuffValue.AppendFormat(
							TextTranslation.GetText( 30000 + _sType),
							(float)_sInfo.optionValue[j][level - 1]);
					}
				}
				_uiLabelBuffValue[i - 1].text = _sbBuffValue.ToString();
			}
		}

		_uiLabelDescription.text = string.Format("{0}{1}", UtilityColor.Grey, TextTranslation.GetText(T_ID.MSG_BATTLE_ITEM_BUY_COMMENT));
		
		// Five row captions. Their order has to match the five value rows SetCharacterStateInfo
		// builds for _uiLabelState.
		StringBuilder _sbState = new StringBuilder();
		_sbState.Append(TextTranslation.GetText(T_ID.WORD_ATTACK));
		_sbState.AppendLine();
		_sbState.Append(TextTranslation.GetText(T_ID.WORD_DEFENCE));
		_sbState.AppendLine();
		_sbState.Append(TextTranslation.GetText(T_ID.WORD_VITALITY));
		_sbState.AppendLine();
		_sbState.Append(TextTranslation.GetText(T_ID.WORD_ACTIVE_POINT));
		_sbState.AppendLine();
		_sbState.Append(TextTranslation.GetText(T_ID.WORD_POSITION));
		_uiLabelStateName.text = _sbState.ToString();

		if( _goFormation != null )
		{
			// The formation toggles are children named after the formation number, so the current
			// deck's iFormation picks the toggle to switch on.
			UIToggle _toggleLine = _goFormation.transform.FindChild( MonoSingleton<GameManager>.Instance.GetMercDeck().iFormation.ToString() ).GetComponent<UIToggle>();
			if( _toggleLine != null ) {
				_toggleLine.value = true;
			}
		}
	}
	/// <summary>
	/// Waits 0.2 seconds before clearing start and selecting the saved deck's toggle. The tab
	/// handlers compare DeckIndex, so selecting the current deck does not reload anything.
	/// </summary>
	IEnumerator Start()
	{
		IsSendStart = false;
		yield return new WaitForSeconds( 0.2f );
		start = false;

		_MercDeck[MonoSingleton<TempStorage>.Instance.DeckIndex - 1].value = true;
	}

	private void OnDestroy()
	{
		if (DestroyManager.UIManager)
			MonoSingleton<UIManager>.Instance.DestroyPanel( G_ID.LOBBY_BATTLEROOM_FRIEND );
	}

	/// <summary>
	/// Runs every time the panel is shown. Clearing BuffInfos means buffs only count for a start
	/// requested during this showing.
	/// </summary>
	private void OnEnable()
	{
		MonoSingleton<UserInfo>.Instance.BuffInfos.Clear();
		
		_window_CharInfo.UILabelName.text = MonoSingleton<UserInfo>.Instance.CharInfo.sName;
		_window_CharInfo.UILabelLevel.text = string.Format( TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), MonoSingleton<UserInfo>.Instance.CharInfo.iLevel );

		// The job icon comes from property2 of the item equipped in slot 5 of CharUseItem, cast to
		// WeaponType.
		ItemInfo _itemInfo = ItemTable.GetItemInfo(MonoSingleton<UserInfo>.Instance.CharUseItem[5].iItemIndex);
		_window_CharInfo.UISpriteJobIcon.spriteName = Utility.GetJobIconName((WeaponType)_itemInfo.property2);
		MonoSingleton<ResourceManager>.Instance.Load_Texture("portraiticons/user/",
			Utility.GetUserIconName(
			MonoSingleton<UserInfo>.Instance.CharInfo.iClass,
			MonoSingleton<UserInfo>.Instance.CharInfo.iGender),
			_window_CharInfo.UITexUserIcon, false);

		if (_goLastClick != null)
		{
			UIWindow_CharacterInfo temp = _goLastClick.GetComponent<UIWindow_CharacterInfo>();
			temp.Select(false);
		}

		// The second deck unlocks at level 10. Below that its collider is off, its sprite and
		// label are greyed, and the "Rock" child is shown.
		_MercDeck[1].collider.enabled = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10 ? false : true;
		_MercDeck[1].GetComponent<UISprite>().color = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10 ? UtilityColor.ChangeNGUIColor(128, 128, 128, 255) : Color.white;
		UILabel _label = _MercDeck[1].transform.FindChild("Label").GetComponent<UILabel>();
		_label.color = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10 ? UtilityColor.ChangeNGUIColor(128, 128, 128, 255) : UtilityColor.ChangeNGUIColor(230, 204, 155, 255);
		_label.text = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10 ? TextTranslation.GetText(T_ID.WORD_TEAM) + "     " : TextTranslation.GetText(T_ID.WORD_TEAM2);
		_MercDeck[1].transform.FindChild("Rock").gameObject.SetActive(MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 10 ? true : false);

		// The third deck follows the same pattern with a level 20 threshold.
		_MercDeck[2].collider.enabled = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 20 ? false : true;
		_MercDeck[2].GetComponent<UISprite>().color = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 20 ? UtilityColor.ChangeNGUIColor(128, 128, 128, 255) : Color.white;
		UILabel _label2 = _MercDeck[2].transform.FindChild("Label").GetComponent<UILabel>();
		_label2.color = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 20 ? UtilityColor.ChangeNGUIColor(128, 128, 128, 255) : UtilityColor.ChangeNGUIColor(230, 204, 155, 255);
		_label2.text = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 20 ? TextTranslation.GetText(T_ID.WORD_TEAM) + "     " : TextTranslation.GetText(T_ID.WORD_TEAM3); ;
		_MercDeck[2].transform.FindChild("Rock").gameObject.SetActive(MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 20 ? true : false);

		// On the first enable, Start has not yet run and the deck toggle is not set, so the list
		// is filled directly. Later enables go through UpdateDeckTab.
		if(start)
		{
			UpdateMercenaryList(true);

			//튜토리얼
			if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADVENTURE))
			{
				TutorialManager.Instance.SendMessage("Step_5_Adventure", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
			StartCoroutine("UpdateDeckTab");
	}
	/// <summary>
	/// Waits a frame, selects the saved deck's toggle, then waits another frame before rebuilding
	/// the portraits, so the toggle change is applied before the list is read.
	/// </summary>
	IEnumerator UpdateDeckTab()
	{
		yield return null;
		_MercDeck[MonoSingleton<TempStorage>.Instance.DeckIndex - 1].value = true;
		yield return null;
		UpdateMercenaryList(true);
	}

	private void OnDisable()
	{
		if (DestroyManager.UIManager)
			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLEROOM_FRIEND);
	}

	/// <summary>
	/// Normal stages are numbered consecutively in groups of 20. For example, selectStage 25 shows
	/// "2-5" and selectStage 20 shows "1-20". The difficulty already in TempStorage becomes the
	/// StageType.
	/// </summary>
	public void SetNormalRoomInfo(int selectStage)	//select로 배경에 보여줄 텍스트를 결정하고 normalstage 매니저로 넘겨준다.
	{
		// Every mode setter first hides all headers and start groups and re-enables both tabs,
		// then shows its own pair. The arrays need at least 3 and 4 entries.
		for (int i = 0; i < 3; i++)
		{
			_scTop[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < 4; i++)
		{
			_goStart[i].SetActive(false);
		}
		
		for (int i = 0; i < 2; i++)
		{
			// Only this setter clears both tab values before selecting tab 0.
			_uiToggleTab[i].value = false;
			_uiToggleTab[i].enabled = true;
		}

		_scTop[0].gameObject.SetActive(true);
		_goStart[0].SetActive(true);
		_uiToggleTab[0].value = true;
		_scCurrTop = _scTop[0];

		int _tmpStageNum = (selectStage - 1) / 20 + 1;
		int _tmpStageLvl = (selectStage - 1) % 20 + 1;
		_labelFloor.text = string.Format(TextTranslation.GetText(T_ID.WORD_FLOOR), string.Format("{0}-{1}", _tmpStageNum, _tmpStageLvl));
		_labelFloor.text += string.Format(" ({0})", MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eHard ? TextTranslation.GetText(T_ID.WORD_HARD) : TextTranslation.GetText(T_ID.WROD_EASY));
		
		MonoSingleton<TempStorage>.Instance.NormalStageNum = selectStage;
		MonoSingleton<TempStorage>.Instance.StageType = MonoSingleton<TempStorage>.Instance.DifficultyType;
	}

	public void SetSecretRoomInfo()
	{
		for (int i = 0; i < 3; i++)
		{
			_scTop[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < 4; i++)
		{
			_goStart[i].SetActive(false);
		}

		for (int i = 0; i < 2; i++)
		{
			_uiToggleTab[i].enabled = true;
		}

		_scTop[0].gameObject.SetActive(true);
		_goStart[0].SetActive(true);
		_uiToggleTab[0].value = true;

		_scCurrTop = _scTop[0];

		_labelFloor.text = TextTranslation.GetText(T_ID.WORD_SECRET_ROOM);
		MonoSingleton<TempStorage>.Instance.StageType = eStageType.eSecret;


		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.SECRET_ROOM))
		{
			TutorialManager.Instance.SendMessage("Step_3_Secret", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// PvP selects tab 1 and disables tab 0 through ToggleTabEnabled. That runs a frame later,
	/// after the value set in this call.
	/// </summary>
	public void SetPvPRoomInfo()
	{
		for (int i = 0; i < 3; i++)
		{
			_scTop[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < 4; i++)
		{
			_goStart[i].SetActive(false);
		}

		for (int i = 0; i < 2; i++)
		{
			_uiToggleTab[i].enabled = true;
		}

		_scTop[1].gameObject.SetActive(true);
		_goStart[1].SetActive(true);
		_uiToggleTab[1].value = true;
		StartCoroutine(ToggleTabEnabled(0, false));

		_scCurrTop = _scTop[1];

		_labelFloor.text = TextTranslation.GetText(T_ID.WORD_PVP_ZONE);
		MonoSingleton<TempStorage>.Instance.StageType = eStageType.ePvP;
	}

	public void SetTowerInfo()
	{
		for (int i = 0; i < 3; i++)
		{
			_scTop[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < 4; i++)
		{
			_goStart[i].SetActive(false);
		}

		for (int i = 0; i < 2; i++)
		{
			_uiToggleTab[i].enabled = true;
		}

		_scTop[2].gameObject.SetActive(true);
		_goStart[2].SetActive(true);
		_uiToggleTab[0].value = true;
		_scCurrTop = _scTop[2];

		// The text with ID 299 is used as the format string, with the stored tower stage number as
		// its argument.
		_labelTowerFloor.text = string.Format(TextTranslation.GetText(299), MonoSingleton<TempStorage>.Instance.TowerStageNum);
		MonoSingleton<TempStorage>.Instance.StageType = eStageType.eInfiniteTower;
	}

	public void SetFriendBattleInfo()
	{
		for (int i = 0; i < 3; i++)
		{
			_scTop[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < 4; i++)
		{
			_goStart[i].SetActive(false);
		}

		for( int i=0; i<2; i++ ) {
			_uiToggleTab[i].enabled = true;
		}

		_scTop[0].gameObject.SetActive(true);
		// Friend battle uses the normal header but start group 3, and like PvP locks tab 0 a frame
		// later.
		_goStart[3].SetActive(true);
		_uiToggleTab[1].value = true;
		StartCoroutine(ToggleTabEnabled(0, false));

		_scCurrTop = _scTop[0];

		_labelFloor.text = TextTranslation.GetText(T_ID.WORD_FRIEND_BATTLE_TTILE);
		MonoSingleton<TempStorage>.Instance.StageType = eStageType.eFriendBattle;
	}
	/// <summary>
	/// Changes a tab's enabled flag one frame later rather than within the caller's frame.
	/// </summary>
	IEnumerator ToggleTabEnabled(int index, bool show)
	{
		yield return null;
		_uiToggleTab[index].enabled = show;
	}

	/// <summary>
	/// Advances the random-buff spin by one step per call. Step 0 rotates from 0 to -90, steps 1 to
	/// 4 flip 90 to -90 through the next icons, and from step 5 the first icon that equals the
	/// bought buff rotates 90 to 0 and sets the count to -1. The following call then hides the
	/// blocking area, resets both counters and refreshes the tooltip.
	/// </summary>
	public void ChangeRandomItem()
	{
		// Finishing step: no icon change or tween, just cleanup after the landing rotation.
		if (_nCheckCount == -1)
		{
			NGUITools.SetActive(_uiSpriteDontTouchArea.gameObject, false);
			_nCheckCount = 0;
			_nCheckIndex = 0;
			UpdateBuffToolTip();
			return;
		}

		if (_nCheckIndex >= _listBuffType.Count)
			_nCheckIndex = 0;
		
		string _sBuffIconName = Utility.GetBuffIconName((EffectType)_listBuffType[_nCheckIndex]);
		// An icon with no sprite name plays no tween, but the index and count below still advance,
		// so it is skipped in the cycle.
		if( !string.IsNullOrEmpty(_sBuffIconName) ) {
			_uiSpriteRandomIcon.spriteName = _sBuffIconName;

			if (_nCheckCount == 0)
			{
				TweenRotation _tRota = _uiSpriteRandomIcon.GetComponent<TweenRotation>();
				_tRota.from = new Vector3(0, 0, 0);
				_tRota.to = new Vector3(0, -90, 0);
				_tRota.ResetToBeginning();
				_tRota.PlayForward();
			}
			else
			{
				if (_nCheckCount >= 5)
				{
					// Landing only happens from the sixth step on, so the icons always cycle at
					// least five times before stopping on the bought buff.
					if (_sRandomBuff.iIndex == _listBuffType[_nCheckIndex])
					{
						TweenRotation _tRota = _uiSpriteRandomIcon.GetComponent<TweenRotation>();
						_tRota.from = new Vector3(0, 90, 0);
						_tRota.to = new Vector3(0, 0, 0);
						_tRota.ResetToBeginning();
						_tRota.PlayForward();
						// Returns before the increments below, so the -1 marker survives until the
						// next call.
						_nCheckCount = -1;
						return;
					}
				}
				

				TweenRotation _tRota2 = _uiSpriteRandomIcon.GetComponent<TweenRotation>();
				_tRota2.from = new Vector3(0, 90, 0);
				_tRota2.to = new Vector3(0, -90, 0);
				_tRota2.ResetToBeginning();
				_tRota2.PlayForward();
			}
		}

		_nCheckIndex++;
		_nCheckCount++;
	}

	/// <summary>
	/// Selects the toggle for the current deck's formation when the formation panel is visible,
	/// then asks UnitManager to refresh mercenaries in every case.
	/// </summary>
	public void UpdateFormation()
	{
	    if (_goFormation != null && _goFormation.activeInHierarchy)
	    {
	        UIToggle _toggleLine = _goFormation.transform.FindChild(MonoSingleton<GameManager>.Instance.GetMercDeck().iFormation.ToString()).GetComponent<UIToggle>();
	        if (_toggleLine != null)
	        {
	            _toggleLine.value = true;
	        }
	    }

		MonoSingleton<UnitManager>.Instance.UpdateMerc();

	}

	/// <summary>
	/// Passing true rebuilds the portraits from UseMercenaryKey, hiding slots whose key is not in
	/// HaveMercenary. Either way the selection is reset to the player's own window and the stat
	/// readout is refilled.
	/// </summary>
	public void UpdateMercenaryList( bool updateMerc )
	{	
		if( updateMerc ) {
			for (int i = 0; i < MonoSingleton<UserInfo>.Instance.UseMercenaryKey.Length; i++)
			{
				byte _iMercKey = MonoSingleton<UserInfo>.Instance.UseMercenaryKey[i];
				if (MonoSingleton<UserInfo>.Instance.HaveMercenary.ContainsKey(_iMercKey))
				{
					NGUITools.SetActive(_portrait_MercenaryInfo[i].gameObject, true);
					SMERCENARY _sMerc = MonoSingleton<UserInfo>.Instance.HaveMercenary[_iMercKey];
					_portrait_MercenaryInfo[i].SetInfo(_sMerc);
				}
				else
				{
					NGUITools.SetActive(_portrait_MercenaryInfo[i].gameObject, false);
				}
			}
		}

		_goLastClick = _window_CharInfo.gameObject;
		SetCharacterStateInfo(_goLastClick);
	}

	/// <summary>
	/// Moves the highlight from the previous window to obj and rebuilds the stat text. The name
	/// "MyInfo" selects the player's stats; any other object is read as a mercenary portrait
	/// through haveMercenary.
	/// </summary>
	public void SetCharacterStateInfo(GameObject obj)
	{
		if (_goLastClick != null)
		{
			UIWindow_CharacterInfo temp = _goLastClick.GetComponent<UIWindow_CharacterInfo>();
			if (temp != null)
				temp.Select(false);
		}
		_goLastClick = obj;

		UIWindow_CharacterInfo windowInfo = obj.GetComponent<UIWindow_CharacterInfo>();
		windowInfo.Select(true);

		for (int i = 0; i < 4; i++)
		{
			NGUITools.SetActive(_uiSpriteSkillIcon[i].gameObject, false);
		}

		SCharStatus sCharStatus, sEquipCharStatus;
		//내정보 선택시
		if (obj.transform.name == "MyInfo")
		{
			sCharStatus = tb_pc_level.GetPcStat( MonoSingleton<UserInfo>.Instance.CharInfo.iLevel, MonoSingleton<UserInfo>.Instance.CharInfo.iClass );
			sEquipCharStatus = Utility.GetEquipStatus(MonoSingleton<UserInfo>.Instance.CharUseItem, sCharStatus);

			_uiLabelNameInState.text = MonoSingleton<UserInfo>.Instance.CharInfo.sName;
			int _nSkillIndex = 0;
			// Player skills 0-1 are packed into icons 0-1 and skills 2-3 into icons 2-3, skipping
			// empty entries. Each icon is renamed to its skill index for the tooltip lookup.
			for (int i = 0; i < 2; i++)
			{
				if (MonoSingleton<UserInfo>.Instance.UseSkillIdx[i] > 0)
				{
					_uiSpriteSkillIcon[_nSkillIndex].spriteName = Utility.GetSkillIconName(MonoSingleton<UserInfo>.Instance.UseSkillIdx[i], true);
					NGUITools.SetActive(_uiSpriteSkillIcon[_nSkillIndex].gameObject, true);
					_uiSpriteSkillIcon[_nSkillIndex].name = MonoSingleton<UserInfo>.Instance.UseSkillIdx[i].ToString();
					_nSkillIndex++;
				}
			}

			_nSkillIndex = 2;
			for (int i = 2; i < 4; i++)
			{
				if (MonoSingleton<UserInfo>.Instance.UseSkillIdx[i] > 0)
				{
					_uiSpriteSkillIcon[_nSkillIndex].spriteName = Utility.GetSkillIconName(MonoSingleton<UserInfo>.Instance.UseSkillIdx[i], true);
					NGUITools.SetActive(_uiSpriteSkillIcon[_nSkillIndex].gameObject, true);
					_uiSpriteSkillIcon[_nSkillIndex].name = MonoSingleton<UserInfo>.Instance.UseSkillIdx[i].ToString();
					_nSkillIndex++;
				}
			}
		}
		//용병 선택시
		else
		{
			// Mercenaries have no equipment bonus here, so sEquipCharStatus stays at its default
			// values.
			sCharStatus = Utility.GetMercenaryStatus(
				windowInfo.haveMercenary.iMercIndex,
				windowInfo.haveMercenary.iLevel,
				windowInfo.haveMercenary.iUpCount);

			sEquipCharStatus = new SCharStatus();

			MercenaryInfo _sInfo = tb_merc.GetMercenaryInfo( windowInfo.haveMercenary.iMercIndex );
			MercNameInfo _sInfo2 = tb_text_merc.GetMercName( windowInfo.haveMercenary.iMercIndex );
			UnitConditionInfo _sInfo3 = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(windowInfo.haveMercenary.iMercIndex);

			if ( _sInfo != null && _sInfo2 != null && _sInfo3 != null )
			{
				_uiLabelNameInState.text = _sInfo2.name;
				int _nSkillIndex = 0;
				// Mercenary icons are renamed to their icon position rather than the skill index.
				// OnToolTip_Skill uses that number as an index into cSkill.
				for (int i = 0; i < 4; i++)
				{
					AttackSkillInfo _sSkillInfo = _sInfo3.cSkill[i];
					if (_sSkillInfo.nSkillIndex > 0)
					{
						_uiSpriteSkillIcon[_nSkillIndex].spriteName = Utility.GetSkillIconName(_sSkillInfo.nSkillIndex, true);
						NGUITools.SetActive(_uiSpriteSkillIcon[_nSkillIndex].gameObject, true);
						_uiSpriteSkillIcon[_nSkillIndex].name = _nSkillIndex.ToString();
						_nSkillIndex++;
					}
				}
			}
		}

		SCharStatus sTeamSkillInfo = new SCharStatus();
		// Adds the effect of every learned team skill (level above 0) into sTeamSkillInfo, reading
		// effectValue at level - 1.
		var Enumerator = MonoSingleton<UserInfo>.Instance.TeamSkills.Values.GetEnumerator();
		while (Enumerator.MoveNext())
		{
			if (Enumerator.Current.iSkillLevel == 0)
				continue;
			TeamSkillInfo _sInfo = tb_skill_team.GetTeamSkillInfo( Enumerator.Current.iSkillIndex );
			if( _sInfo != null ) {
				Utility.GetOptionStatus(_sInfo.effectID, _sInfo.effectValue[Enumerator.Current.iSkillLevel - 1], sCharStatus, ref sTeamSkillInfo, null);
			}
		}

		StringBuilder _sbAtk = new StringBuilder();
		// Each stat row is base plus equipment. When the team skill adds a positive amount it is
		// included and the row turns blue. For example, atk 100 + 20 equip + 5 team shows 125 in
		// blue.
		if (sTeamSkillInfo.iAtk > 0)
			_sbAtk.AppendFormat("{0}{1}\n", UtilityColor.Blue, Utility.InsertComma(sCharStatus.iAtk + sEquipCharStatus.iAtk + sTeamSkillInfo.iAtk));
		else
			_sbAtk.AppendFormat("{0}{1}\n", UtilityColor.DefaultBeige, Utility.InsertComma(sCharStatus.iAtk + sEquipCharStatus.iAtk));

		if (sTeamSkillInfo.iDef > 0)
			_sbAtk.AppendFormat("{0}{1}\n", UtilityColor.Blue, Utility.InsertComma(sCharStatus.iDef + sEquipCharStatus.iDef + sTeamSkillInfo.iDef));
		else
			_sbAtk.AppendFormat("{0}{1}\n", UtilityColor.DefaultBeige, Utility.InsertComma(sCharStatus.iDef + sEquipCharStatus.iDef));

		if (sTeamSkillInfo.iHp > 0)
			_sbAtk.AppendFormat("{0}{1}\n", UtilityColor.Blue, Utility.InsertComma(sCharStatus.iHp + sEquipCharStatus.iHp + sTeamSkillInfo.iHp));
		else
			_sbAtk.AppendFormat("{0}{1}\n", UtilityColor.DefaultBeige, Utility.InsertComma(sCharStatus.iHp + sEquipCharStatus.iHp));

		if (sTeamSkillInfo.iAP > 0)
			_sbAtk.AppendFormat("{0}{1:0}\n", UtilityColor.Blue, sCharStatus.iAP + sEquipCharStatus.iAP + sTeamSkillInfo.iAP);
		else
			_sbAtk.AppendFormat("{0}{1:0}\n", UtilityColor.DefaultBeige, sCharStatus.iAP + sEquipCharStatus.iAP );

		// The last row is tactics text, whose ID is WORD_CLOSEOPPONENT offset by the mercenary's
		// or the player's iTactics.
		if (windowInfo.haveMercenary != null)
			_sbAtk.AppendFormat("{0}{1}", UtilityColor.DefaultBeige, TextTranslation.GetText(T_ID.WORD_CLOSEOPPONENT + windowInfo.haveMercenary.iTactics));
		else
			_sbAtk.AppendFormat("{0}{1}", UtilityColor.DefaultBeige, TextTranslation.GetText(T_ID.WORD_CLOSEOPPONENT + MonoSingleton<UserInfo>.Instance.CharInfo.iTactics));

		_uiLabelState.text = _sbAtk.ToString();
	}
	
	#region UI Control

	public void CloseButton()
	{
		// Delivers "ReturnBack" to components on this GameObject before the panel is closed.
		this.SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLEROOM_INFO);
	}

	public void BtnClick_Formation()
	{
		if( _goFormation.activeSelf ) {
			return;
		}
	}

	/// <summary>
	/// Only checks gold against the random box price. The purchase request is sent from
	/// RandomItemBuy_CallBack once the message box is confirmed.
	/// </summary>
	public void BtnClick_RandomItem()
	{
		if (MonoSingleton<UserInfo>.Instance.CashInfo.iGold < _nRandomBoxPrice)
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_GOLD));
		}
		else
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.ASK_BUY_PREMIUM_ITEM), new System.Action<GameObject>(RandomItemBuy_CallBack));
		}
	}

	private void RandomItemBuy_CallBack(GameObject go)
	{
		NetBase_Request.Send(R_ID.RequestBuyRandomBuff, new object[] { (byte)0 });
	}

	/// <summary>
	/// Server reply to the random buff purchase. The first ChangeRandomItem call starts the spin,
	/// and the don't-touch area stays active until the spin finishes.
	/// </summary>
	public void ReceiveBuyRandomItem(SBUFFINFO RandomBuff, int TotalGold)
	{
		if (_scCurrTop != null)
		{
			_scCurrTop.UpdateGold(TotalGold);
		}

		_sRandomBuff = RandomBuff;
		ChangeRandomItem();
		NGUITools.SetActive(_uiSpriteDontTouchArea.gameObject, true);
	}

	/// <summary>
	/// Runs after the toggle named obj has changed, so its value gives the new state. Turning a
	/// buff on requires gold to cover its price plus the running total. For example, 1000 gold with
	/// 600 already chosen rejects a 500 price and switches the toggle back off.
	/// </summary>
	public void RecommendIconClick(GameObject obj)
	{
		int _nIndex = int.Parse(obj.name);
		NormalShopInfo _sInfo = NormalShopTable.GetNormalShopInfo( _nIndex );
		if (_uiToggleRecoommend[_nIndex - 1].value)
		{
			if (!_dicBuff.ContainsKey(_sInfo.nBuffOption))
			{
				//골드 체크
				if (MonoSingleton<UserInfo>.Instance.CashInfo.iGold < _sInfo.nPrice + _nTotalNomalItemPrice)
				{
					_uiToggleRecoommend[_nIndex - 1].value = false;
					MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_NOT_ENOUGH_GOLD_BUY_BATTLE_ITEM));
					return;
				}

				_dicBuff.Add(_sInfo.nBuffOption, _sInfo.nBuffValue);
				_nTotalNomalItemPrice += _sInfo.nPrice;
			}
		}
		else
		{
			// Removal only refunds the running total when the option was actually recorded, so
			// repeated off events do not subtract twice.
			if (_dicBuff.ContainsKey(_sInfo.nBuffOption))
			{
				_dicBuff.Remove(_sInfo.nBuffOption);
				_nTotalNomalItemPrice -= _sInfo.nPrice;
			}
		}
		UpdateBuffToolTip();
	}

	/// <summary>
	/// Shows the grey default text when nothing is chosen. Otherwise entries are joined with "  /
	/// " and the third starts a new line, and the bought random buff follows with the luxury tag
	/// using the same separator rule based on the normal buff count.
	/// </summary>
	private void UpdateBuffToolTip()
	{
		if (_dicBuff.Count == 0 && _sRandomBuff.iIndex == 0)
		{
			_uiLabelDescription.text = string.Format("{0}{1}", UtilityColor.Grey, TextTranslation.GetText(T_ID.MSG_BATTLE_ITEM_BUY_COMMENT));
			return;
		}

		StringBuilder _sb = new StringBuilder();
		int _nTmpCount = 0;
		var Enumerator = _dicBuff.GetEnumerator();
		while (Enumerator.MoveNext())
		{

			if( _nTmpCount == 2 )
				_sb.Append("\n");
			else if( _nTmpCount > 0 )
				_sb.Append("  /  ");

			double b = 0;
			
			if ( Utility.IsEffectPercentType( Enumerator.Current.Key, out b ) ) {
				_sb.AppendFormat(
					TextTranslation.GetText( 30000 + Enumerator.Current.Key),
					(float)Enumerator.Current.Value * b);
			}
			else {
				_sb.AppendFormat(
					TextTranslation.GetText( 30000 + Enumerator.Current.Key),
					(float)Enumerator.Current.Value);
			}
			
			_nTmpCount++;
		}

		if (_sRandomBuff.iIndex > 0)
		{
			if (_dicBuff.Count == 2)
				_sb.Append("\n");
			else if( _dicBuff.Count > 0 )
				_sb.Append("  /  ");

			_sb.AppendFormat("{0}[{1}]", UtilityColor.DefaultBeige, TextTranslation.GetText(T_ID.WORD_LUXURY));

			double b = 0;

			if ( Utility.IsEffectPercentType( _sRandomBuff.iIndex, out b ) ) {
				_sb.AppendFormat(
					TextTranslation.GetText( 30000 + _sRandomBuff.iIndex),
					(float)_sRandomBuff.iValue * b);
			}
			else {
				_sb.AppendFormat(
					TextTranslation.GetText( 30000 + _sRandomBuff.iIndex),
					(float)_sRandomBuff.iValue);
			}
		}

		_uiLabelDescription.text = _sb.ToString();
	}

	public void OpenMercenary()
	{
		// Both navigation buttons open the target panel with this GameObject as its argument, then
		// close this panel.
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_MERCENARY_INFO, base.gameObject );
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLEROOM_INFO);
	}

	public void OpenCharacter()
	{
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_CHARACTER_INFO, base.gameObject );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_BATTLEROOM_INFO );
	}

	/// <summary>
	/// The toggle's name is parsed as the formation number and sent to the server. The local toggle
	/// state is refreshed later through UpdateFormation.
	/// </summary>
	public void Toggle_Formation(GameObject go)
	{
		byte deckIndex = byte.Parse(go.name);
		NetBase_Request.Send(R_ID.RequestDeckFormationChange, new object[] { deckIndex });
	}

	/// <summary>
	/// Player icons carry a skill index and are looked up in CharSkills. Mercenary icons carry a
	/// cSkill position and are read from the mercenary's condition table.
	/// </summary>
	void OnToolTip_Skill(GameObject obj)	//선택된 스킬이미지위에 제시할 텍스트를 결졍하고 적절한 텍스트를 씌운다.
	{
		if (_goLastClick == null)
		{
			return;
		}

		if (_goLastClick.transform.name == "MyInfo")
		{
			short sSkillIndex = short.Parse(obj.name);
			SCHARSKILL sSkillInfo;

			if (MonoSingleton<UserInfo>.Instance.CharSkills.TryGetValue(sSkillIndex, out sSkillInfo))
			{
				UITooltip.ShowSkill(sSkillIndex, sSkillInfo.iSkillLevel, false, obj);
			}
		}
		else
		{
			int _nSkillIndex = int.Parse(obj.name);
			UIWindow_CharacterInfo windowInfo = _goLastClick.GetComponent<UIWindow_CharacterInfo>();
			UnitConditionInfo _uSkillInfo = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(windowInfo.haveMercenary.iMercIndex);
			if (_uSkillInfo != null)
			{
				AttackSkillInfo _aInfo = _uSkillInfo.cSkill[_nSkillIndex];
				UITooltip.ShowSkill(_aInfo.nSkillIndex, _aInfo.byLevel, false, obj);
			}

		}
	}

	/// <summary>
	/// Checks run in order: game potion, tutorial shortcut, then a mercenary-full warning, then an
	/// inventory-full warning. Each warning's confirm callback continues the remaining checks,
	/// ending in BattleStartCallBack_Item.
	/// </summary>
	public void BattleStart()
	{
		if (IsSendStart)
			return;

		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.SECRET_ROOM))
		{
			TutorialManager.Instance.SendMessage("End_Secret", SendMessageOptions.DontRequireReceiver);
		}

		if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion <= 0)
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_NO_HAVE_POTION));
			return;
		}
		
		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ADVENTURE))
		{
			RequestBattleStart(0);
			return;
		}

		if (MonoSingleton<UserInfo>.Instance.HaveMercenary.Count >= GameSetting.MAX_MERC_COUNT)
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(
				string.Empty,
                TextTranslation.GetText(T_ID.ASK_WARNING_MERC_FULL),
                BattleStartCallBack_Merc);

			return;
		}

		if (MonoSingleton<UserInfo>.Instance.InventoryItems.Count >= GameSetting.MAX_ITEM_COUNT)
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(
				string.Empty,
				TextTranslation.GetText(T_ID.ASK_WARNING_INVENTORY_FULL),
				BattleStartCallBack_Item);

			return;
		}

		BattleStartCallBack_Item(null);		
	}

	/// <summary>
	/// After the mercenary warning is confirmed, the inventory check still applies before
	/// continuing.
	/// </summary>
	private void BattleStartCallBack_Merc(GameObject go)
	{
		if (MonoSingleton<UserInfo>.Instance.InventoryItems.Count >= GameSetting.MAX_ITEM_COUNT)
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(
				string.Empty,
				TextTranslation.GetText(T_ID.ASK_WARNING_INVENTORY_FULL),
				BattleStartCallBack_Item);
		}
		else
		{
			BattleStartCallBack_Item(null);
		}
	}

	/// <summary>
	/// Secret and tower stages start at once. Otherwise the friend panel opens if IsMercHelp is
	/// set, or if any accepted friend's sHelpTime fails TimesUtility.TryGetTimeCheck with 1. Only
	/// when no friend qualifies does the stage start with friend index 0.
	/// </summary>
	private void BattleStartCallBack_Item(GameObject go)
	{
		if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret || MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
		{
			RequestBattleStart(0);
			return;
		}

		if (MonoSingleton<UserInfo>.Instance.IsMercHelp)
		{
			MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_BATTLEROOM_FRIEND, null);
			return;
		}

		var Enumerator = MonoSingleton<UserInfo>.Instance.FriendAll.Values.GetEnumerator();
		while (Enumerator.MoveNext())
		{
			if (Enumerator.Current.iFriendType == (byte)FriendType.ePartivipationAccept || Enumerator.Current.iFriendType == (byte)FriendType.eLetterAccept)
			{
				TimeSpan _tDateTime;
				if (!TimesUtility.TryGetTimeCheck(Enumerator.Current.sHelpTime, 1, out _tDateTime))
				{
					MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_BATTLEROOM_FRIEND, null );
					return;
				}				
			}
		}

		RequestBattleStart(0);
	}

	/// <summary>
	/// PvP needs level 6 or above. With no duel potion, the player is asked to pay cash, and
	/// confirming sends the request with true.
	/// </summary>
	public void BtnTouch_PVPStart()
	{
		if (IsSendStart)
			return;

		if (MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < 6)
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_CANT_ENTER_LEVEL_LIMIT));
			return;
		}

		if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion == 0)
		{
			MonoSingleton<UIManager>.Instance.OpenMsgBox( string.Empty, string.Format( TextTranslation.GetText( T_ID.ASK_NOHAVE_POTION_USE_CASH ), 1 ), BtnTouch_CashOK );
		}
		else
		{
			NetBase_Request.Send(R_ID.RequestDuelStageStart, new object[] { false });
			IsSendStart = true;
		}
	}

	public void BtnTouch_CashOK(GameObject obj)
	{
		NetBase_Request.Send(R_ID.RequestDuelStageStart, new object[] { true });
		IsSendStart = true;
	}

	/// <summary>
	/// Waits for UnitManager to finish creating units before opening the PvP loading panel and
	/// closing this one.
	/// </summary>
	public IEnumerator StartPvP()
	{
		MonoSingleton<UIManager>.Instance.SetLoadingText(string.Empty);

		yield return StartCoroutine(MonoSingleton<UnitManager>.Instance.CreateUnit());

		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.BATTLE_PVP_LOADING );
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_BATTLEROOM_INFO, true );
	}

	public void BtnTouch_FriendBattle()
	{
		if (IsSendStart)
			return;

		NetBase_Request.Send(R_ID.RequestFriendBattleStart, new object[] { });
	}

	/// <summary>
	/// Before a tower start, refuses when the stage's reward would exceed a cap: mercenary count,
	/// inventory count, game potions plus the reward amount above MAX_POTION, or hearts plus the
	/// reward amount above MAX_HEART.
	/// </summary>
	public void TowerStart()
	{
		if (IsSendStart)
			return;

		if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion <= 0)
		{
			MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_TOWER_NO_HAVE_SCROLL));
			return;
		}

		StageTowerInfo _sInfo = tb_stage_tower.GetTowerInfo( MonoSingleton<TempStorage>.Instance.TowerStageNum );
		if( _sInfo == null ) {
			return;
		}

        if (_sInfo.reward_type == eRewardType.eMerc)
        {
            if (MonoSingleton<UserInfo>.Instance.HaveMercenary.Count >= GameSetting.MAX_MERC_COUNT)
            {
                MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_TOWER_MERC_MAX));
                return;
            }
        }
        else if (_sInfo.reward_type == eRewardType.eItem)
        {
            if (MonoSingleton<UserInfo>.Instance.InventoryItems.Count >= GameSetting.MAX_ITEM_COUNT)
            {
                MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_TOWER_ITEM_MAX));
                return;
            }
        }
        else if (_sInfo.reward_type == eRewardType.ePotion)
        {
            if (MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion + _sInfo.reward_amount > GameSetting.MAX_POTION)
            {
                MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_TOWER_POTION_MAX));
                return;
            }
        }
		else if ( _sInfo.reward_type == eRewardType.eHeart ) {
			if (MonoSingleton<UserInfo>.Instance.CashInfo.iHeart + _sInfo.reward_amount > GameSetting.MAX_HEART) {
                MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_TOWER_HEART_MAX));
                return;
            }
        }

        RequestBattleStart(0);
	}
	#endregion

	/// <summary>
	/// With normal buffs chosen, only the purchase is requested here, and ReceiveBuyNormalBuff
	/// sends the stage start. Without them, the random buff is added to BuffInfos and the stage
	/// request goes out directly. A negative friend index sends (true, 0); any other index,
	/// including 0, sends (false, index).
	/// </summary>
	public void RequestBattleStart(int friendUserIndex)
	{
		_nSelectFriendIndex = friendUserIndex;

		if (_dicBuff.Count > 0)
		{
			FastArray<short> _fBuffType = new FastArray<short>();
			foreach (short _nBuffType in _dicBuff.Keys)
			{
				_fBuffType.Add(_nBuffType);
			}

			NetBase_Request.Send(R_ID.RequestBuyNomalBuff, new object[] { _fBuffType });
		}
		else
		{
			if (_sRandomBuff.iIndex > 0)
			{
				MonoSingleton<UserInfo>.Instance.BuffInfos.Add(_sRandomBuff);
			}
            
            if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret)
            {
                NetBase_Request.Send(R_ID.RequestSecretStageStart, new object[] { });
            }
            else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
            {
                NetBase_Request.Send(R_ID.RequestTowerStageStart, new object[] { });
            }
            else if (_nSelectFriendIndex < 0)
            {
                NetBase_Request.Send(R_ID.RequestBattleStageStart, new object[] { true, 0 });
            }
            else
            {
                NetBase_Request.Send(R_ID.RequestBattleStageStart, new object[] { false, _nSelectFriendIndex });
            }
		}

		IsSendStart = true;
	}

	/// <summary>
	/// Server reply to the normal buff purchase. It stores the bought buffs, then sends the same
	/// stage-start request RequestBattleStart would, using the saved _nSelectFriendIndex.
	/// </summary>
	public void ReceiveBuyNormalBuff(FastArray<SBUFFINFO> BuffInfo, int TotalGold)	//일반 버프 목록과 총 골드를 저장해준다.
	{
		if (_scCurrTop != null)
		{
			_scCurrTop.UpdateGold(TotalGold);
		}

		for (int i = 0; i < BuffInfo.Count; i++)
		{
			MonoSingleton<UserInfo>.Instance.BuffInfos.Add(BuffInfo[i]);
		}

        if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eSecret)
        {
            NetBase_Request.Send(R_ID.RequestSecretStageStart, new object[] { });
        }
        else if (MonoSingleton<TempStorage>.Instance.StageType == eStageType.eInfiniteTower)
        {
            NetBase_Request.Send(R_ID.RequestTowerStageStart, new object[] { });
        }
        else if (_nSelectFriendIndex < 0)
        {
            NetBase_Request.Send(R_ID.RequestBattleStageStart, new object[] { true, 0 });
        }
        else
        {
            NetBase_Request.Send(R_ID.RequestBattleStageStart, new object[] { false, _nSelectFriendIndex });
        }

		IsSendStart = true;
	}

	/// <summary>
	/// On a failed purchase, all recommended selections and their running total are cleared so the
	/// player can choose again.
	/// </summary>
	public void RecvBuyNormalBuffFail()
	{
		_dicBuff.Clear();
		_nTotalNomalItemPrice = 0;
		for (int i = 0; i < 3; i++)
		{
			_uiToggleRecoommend[i].value = false;
		}

		UpdateBuffToolTip();
	}

	/// <summary>
	/// Each deck tab sets a 1-based DeckIndex. It reloads portraits and formation only when the
	/// deck actually changes, and only after start has been cleared.
	/// </summary>
	public void BtnTouch_Tab0()
	{
		if (!start)
		{
			if (MonoSingleton<TempStorage>.Instance.DeckIndex != 1)
			{
				MonoSingleton<TempStorage>.Instance.DeckIndex = 1;
				UpdateMercenaryList(true);
				UpdateFormation();
			}
		}
	}
	public void BtnTouch_Tab1()
	{
		if (!start)
		{
			if (MonoSingleton<TempStorage>.Instance.DeckIndex != 2)
			{
				MonoSingleton<TempStorage>.Instance.DeckIndex = 2;
				UpdateMercenaryList(true);
				UpdateFormation();
			}
		}
	}
	public void BtnTouch_Tab2()
	{
		if (!start)
		{
			if (MonoSingleton<TempStorage>.Instance.DeckIndex != 3)
			{
				MonoSingleton<TempStorage>.Instance.DeckIndex = 3;
				UpdateMercenaryList(true);
				UpdateFormation();
			}
		}
	}

	/// <summary>
	/// Only the true case acts, switching the selection from tab 0 to tab 1. False leaves the tabs
	/// unchanged.
	/// </summary>
	public void ChangeTab(bool isFormation)
	{
		if (isFormation)
		{
			_uiToggleTab[0].value = false;
			_uiToggleTab[1].value = true;
		}
	}

}
