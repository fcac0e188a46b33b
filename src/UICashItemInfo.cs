using UnityEngine;
using System.Collections;

public class UICashItemInfo : MonoBehaviour
{
	[SerializeField] GameObject _goLife;	// 포션
	[SerializeField] GameObject _goGold; 	// 게임 머니
	[SerializeField] GameObject _goTopaz; 	// 캐쉬
	[SerializeField] GameObject _goHeart;	// 하트
	[SerializeField] GameObject _goKey;		// 듀얼 포션
	[SerializeField] GameObject _goScroll; // 타워 스크롤

	UILabel _uiLabelPotion = null;
	UILabel _uiLabelPotionTime = null;
	UILabel _uiLabelGold = null;
	UILabel _uiLabelTopaz = null;
	UILabel _uiLabelHeart = null;
	UILabel _uiLabelKey = null;
	UILabel _uiLabelKeyTime = null;
	UILabel _uiLabelScroll = null;
	UILabel _uiLabelScrollTime = null;

	UISprite[] _uiSpriteLife = new UISprite[GameSetting.MAX_POTION_COUNT];
	UISprite[] _uiSpriteKey = new UISprite[GameSetting.MAX_DUELPOTION_COUNT];
	UISprite[] _uiSpriteScroll = new UISprite[GameSetting.MAX_SCROLL_COUNT];

	[SerializeField] GameObject _goMailNew = null;

	short	_nSavePotionCount = 0;
	int		_nSaveGameMoney = 0;
	short	_nSaveHeart = 0;
	int		_nSaveCash = 0;
	short	_nSaveKeyCount = 0;
	int		_nSaveScrollCount = 0;

	bool IsGame = false;
	bool IsPVP = false;
	bool IsTower = false;


	void Awake()
	{
		#if UNITY_EDITOR
		Debug.Log("CashItemInfo Awake~!! ");
		#endif

		if( _uiLabelPotionTime != null ) _uiLabelPotionTime.text = string.Empty;
		if( _uiLabelPotion != null ) _uiLabelPotion.text = string.Empty;
		if( _uiLabelGold != null ) _uiLabelGold.text = string.Empty;
		if( _uiLabelTopaz != null ) _uiLabelTopaz.text = string.Empty;
		if( _uiLabelHeart != null ) _uiLabelHeart.text = string.Empty;
		if( _uiLabelKey != null ) _uiLabelKey.text = string.Empty;
		if( _uiLabelKeyTime != null ) _uiLabelKeyTime.text = string.Empty;
		if( _uiLabelScroll != null ) _uiLabelScroll.text = string.Empty;
		if( _uiLabelScrollTime != null ) _uiLabelScrollTime.text = string.Empty;

		if( _goLife != null )
		{
			_goLife.transform.GetComponentInChildren<UIButton>().transform.GetComponent<UISprite>().autoResizeBoxCollider = true;

			for( int i = 1; i < GameSetting.MAX_POTION_COUNT+1; ++i )
			{
				_uiSpriteLife[i-1] = _goLife.transform.FindChild( string.Format( "icon{0}", i ) ).GetComponent<UISprite>();

				GameObject obj = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject( "Prefab/UI_Icon/", "UIEffect_Potion", _uiSpriteLife[i-1].gameObject );
				obj.transform.localPosition = Vector3.left * 21f;
				obj.layer = _uiSpriteLife[i-1].gameObject.layer;
			}

			_uiLabelPotion = _goLife.transform.FindChild( "Label" ).GetComponent<UILabel>();
			_uiLabelPotionTime = _goLife.transform.FindChild( "LabelTime" ).GetComponent<UILabel>();
		}

		if( _goKey != null )
		{		
			for( int i = 1; i < GameSetting.MAX_DUELPOTION_COUNT+1; ++i )
			{
				_uiSpriteKey[i-1] = _goKey.transform.FindChild( string.Format( "icon{0}", i ) ).GetComponent<UISprite>();

				GameObject obj = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject( "Prefab/UI_Icon/", "UIEffect_Potion", _uiSpriteKey[i-1].gameObject );
				obj.transform.localPosition = Vector3.left * 21f;
				obj.layer = _uiSpriteKey[i-1].gameObject.layer;
			}

			_uiLabelKey = _goKey.transform.FindChild( "Label" ).GetComponent<UILabel>();
			_uiLabelKeyTime = _goKey.transform.FindChild( "LabelTime" ).GetComponent<UILabel>();
		}

		if( _goScroll != null )
		{	
			for( int i = 1; i < GameSetting.MAX_SCROLL_COUNT+1; ++i )
			{
				_uiSpriteScroll[i-1] = _goScroll.transform.FindChild( string.Format( "icon{0}", i ) ).GetComponent<UISprite>();

				GameObject obj = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject( "Prefab/UI_Icon/", "UIEffect_Potion", _uiSpriteScroll[i-1].gameObject );
				obj.transform.localPosition = Vector3.left * 21f;
				obj.layer = _uiSpriteScroll[i-1].gameObject.layer;
			}

			_uiLabelScroll = _goScroll.transform.FindChild( "Label" ).GetComponent<UILabel>();
			_uiLabelScrollTime = _goScroll.transform.FindChild( "LabelTime" ).GetComponent<UILabel>();
		}

		if( _goGold != null )
		{
			_goGold.transform.GetComponentInChildren<UIButton>().transform.GetComponent<UISprite>().autoResizeBoxCollider = true;
			_uiLabelGold = _goGold.transform.FindChild( "Label" ).GetComponent<UILabel>();

			GameObject goIcon = _goGold.transform.FindChild( "icon" ).gameObject;
			GameObject obj = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject( "Prefab/UI_Icon/", "UIEffect_Gold", goIcon );
			obj.transform.localPosition = Vector3.left * 4f;
			obj.layer = goIcon.layer;
		}

		if( _goTopaz != null )
		{
			_goTopaz.transform.GetComponentInChildren<UIButton>().transform.GetComponent<UISprite>().autoResizeBoxCollider = true;
			_uiLabelTopaz = _goTopaz.transform.FindChild( "Label" ).GetComponent<UILabel>();

			GameObject goIcon = _goTopaz.transform.FindChild( "icon" ).gameObject;
			GameObject obj = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject( "Prefab/UI_Icon/", "UIEffect_Zem", goIcon );
			obj.transform.localPosition = Vector3.left * 7f;
			obj.layer = goIcon.layer;
		}

		if( _goHeart != null )
		{
			_uiLabelHeart = _goHeart.transform.FindChild( "Label" ).GetComponent<UILabel>();
		}

		if( _uiSpriteLife[0] != null ) IsGame = true;
		if( _uiSpriteKey[0] != null ) IsPVP = true;
		if( _uiSpriteScroll[0] != null ) IsTower = true;
	}

	IEnumerator Effect()
	{
		if( _goLife != null )
		{
			for( int i = 0; i < GameSetting.MAX_POTION_COUNT; ++i )
			{
				if( _uiSpriteLife[i].transform.childCount > 0 )
				{
					_uiSpriteLife[i].transform.GetChild(0).gameObject.SetActive( false );
				}
			}

	        for( int i = 0; i < GameSetting.MAX_POTION_COUNT; ++i )
	        {
		        if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion <= i )
		        {
					if( _uiSpriteLife[i].transform.childCount > 0 )
					{
						_uiSpriteLife[i].transform.GetChild(0).gameObject.SetActive( false );
					}
		        }
		        else
		        {
					if( _uiSpriteLife[i].transform.childCount > 0 && i%2 == 0 )
					{ 
						_uiSpriteLife[i].transform.GetChild(0).gameObject.SetActive( true );
					}
		        }	

				yield return new WaitForSeconds(0.4f);
	        }
		}

		if( _goKey != null )
		{
			for( int i = 0; i < GameSetting.MAX_DUELPOTION_COUNT; ++i )
			{
				if( _uiSpriteKey[i].transform.childCount > 0 )
				{
					_uiSpriteKey[i].transform.GetChild(0).gameObject.SetActive( false );
				}
			}

			for( int i = 0; i < GameSetting.MAX_DUELPOTION_COUNT; ++i )
			{
				if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion <= i )
				{
					if( _uiSpriteKey[i].transform.childCount > 0 )
					{
						_uiSpriteKey[i].transform.GetChild(0).gameObject.SetActive( false );
					}
				}
				else
				{
					if( _uiSpriteKey[i].transform.childCount > 0 && i%2 == 0 )
					{
						_uiSpriteKey[i].transform.GetChild(0).gameObject.SetActive( true );
					}
				}

				yield return new WaitForSeconds(0.4f);
			}
		}

		if( _goScroll != null )
		{
			for( int i = 0; i < GameSetting.MAX_SCROLL_COUNT; ++i )
			{
				if( _uiSpriteScroll[i].transform.childCount > 0 )
				{
					_uiSpriteScroll[i].transform.GetChild(0).gameObject.SetActive( false );
				}
			}

			for( int i = 0; i < GameSetting.MAX_SCROLL_COUNT; ++i )
			{
				if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion <= i )
				{
					if( _uiSpriteScroll[i].transform.childCount > 0 )
					{
						_uiSpriteScroll[i].transform.GetChild(0).gameObject.SetActive( false );
					}
				}
				else
				{
					if( _uiSpriteScroll[i].transform.childCount > 0 && i%2 == 0 )
					{
						_uiSpriteScroll[i].transform.GetChild(0).gameObject.SetActive( true );
					}
				}

				yield return new WaitForSeconds(0.4f);
			}
		}
	}

	void OnEnable()
	{     
		if( MonoSingleton<UserInfo>.Instance.CashInfo == null )
			return;

		_nSavePotionCount = MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion;
		_nSaveCash = MonoSingleton<UserInfo>.Instance.CashInfo.iCash;
		_nSaveGameMoney = MonoSingleton<UserInfo>.Instance.CashInfo.iGold;
		_nSaveHeart = MonoSingleton<UserInfo>.Instance.CashInfo.iHeart;
		_nSaveKeyCount = MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion;
		_nSaveScrollCount = MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion;

		UpdateUserGamePotion();
		UpdateUserGameKey();
		UpdateUserGameScroll();

		StartCoroutine( CheckLifeTime() );

		StartCoroutine( Effect() );

		if( _uiLabelGold != null ) _uiLabelGold.text = Utility.InsertComma( MonoSingleton<UserInfo>.Instance.CashInfo.iGold );
		if( _uiLabelTopaz != null ) _uiLabelTopaz.text = Utility.InsertComma( MonoSingleton<UserInfo>.Instance.CashInfo.iCash );
		if( _uiLabelHeart != null ) _uiLabelHeart.text =  Utility.InsertComma( (int)MonoSingleton<UserInfo>.Instance.CashInfo.iHeart );

		if( _goMailNew != null )
		{
			if( MonoSingleton<UserInfo>.Instance.MailList.Count > 0 ) _goMailNew.SetActive( true );
			else _goMailNew.SetActive( false );
		}
	}

	IEnumerator CheckLifeTime()
	{
		if( MonoSingleton<UserInfo>.Instance.CashInfo.iCash != _nSaveCash )
		{
			if( _uiLabelTopaz != null ) _uiLabelTopaz.text = Utility.InsertComma( MonoSingleton<UserInfo>.Instance.CashInfo.iCash );
			_nSaveCash = MonoSingleton<UserInfo>.Instance.CashInfo.iCash;
		}

		if( MonoSingleton<UserInfo>.Instance.CashInfo.iGold != _nSaveGameMoney )
		{
			if( _uiLabelGold != null ) _uiLabelGold.text = Utility.InsertComma( MonoSingleton<UserInfo>.Instance.CashInfo.iGold );
			_nSaveGameMoney = MonoSingleton<UserInfo>.Instance.CashInfo.iGold;
		}

		if( MonoSingleton<UserInfo>.Instance.CashInfo.iHeart != _nSaveHeart )
		{
			if( _uiLabelHeart != null ) _uiLabelHeart.text =  Utility.InsertComma( (int)MonoSingleton<UserInfo>.Instance.CashInfo.iHeart );
			_nSaveHeart = MonoSingleton<UserInfo>.Instance.CashInfo.iHeart;
		}

		if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion != _nSavePotionCount )
		{
			_nSavePotionCount = MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion;
			UpdateUserGamePotion();
		}

		if( _uiLabelPotionTime != null && MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion < GameSetting.MAX_POTION_COUNT )
		{
			if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextGamePotion > 0 )
				_uiLabelPotionTime.text = GetSecondToTime( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextGamePotion );
			else
				_uiLabelPotionTime.text = string.Empty;
		}

		if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion != _nSaveKeyCount )
		{
			_nSaveKeyCount = MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion;
			UpdateUserGameKey();
		}

		if( _uiLabelKey != null && MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion < GameSetting.MAX_DUELPOTION_COUNT )
		{
			if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextDuelPotion > 0 )
				_uiLabelKeyTime.text = GetSecondToTime( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextDuelPotion );
			else
				_uiLabelKeyTime.text = string.Empty;
		}

		if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion != _nSaveScrollCount )
		{
			_nSaveScrollCount = MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion;
			UpdateUserGameScroll();
		}

		if( _uiLabelScroll != null && MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion < GameSetting.MAX_SCROLL_COUNT )
		{
			if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextTowerPotion > 0 )
				_uiLabelScrollTime.text = GetSecondToTime( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iNextTowerPotion );
			else
				_uiLabelScrollTime.text = string.Empty;
		}

		yield return new WaitForSeconds(1.0f);

		StartCoroutine( CheckLifeTime() );
	}

	string GetSecondToTime( int second )
	{
		return string.Format( "{0}:{1:00}", second / 60, second % 60 );
	}

	public void UpdateGold( int totalGold )
	{
		if( totalGold < 0 ) totalGold = 0;

		MonoSingleton<UserInfo>.Instance.CashInfo.iGold = totalGold;
		_nSaveGameMoney = totalGold;

        if( _uiLabelGold != null )
            _uiLabelGold.text = Utility.InsertComma( MonoSingleton<UserInfo>.Instance.CashInfo.iGold );
	}

	public void UpdateUserCash( int cash )
	{
		if( cash < 0 ) cash = 0;

		MonoSingleton<UserInfo>.Instance.CashInfo.iCash = cash;
		_nSaveCash = cash;

        if( _uiLabelTopaz != null )
            _uiLabelTopaz.text = Utility.InsertComma( MonoSingleton<UserInfo>.Instance.CashInfo.iCash );
	}

	public void UpdateUserHeart( short heart )
	{
        if( heart < 0 ) heart = 0;

		MonoSingleton<UserInfo>.Instance.CashInfo.iHeart = heart;
        _nSaveHeart = heart;

        if( _uiLabelHeart != null )
            _uiLabelHeart.text =  Utility.InsertComma( (int)MonoSingleton<UserInfo>.Instance.CashInfo.iHeart );
	}

	public void UpdateUserGamePotion()
	{
		if( IsGame == false )
			return;
		
		for( int i = 0; i < GameSetting.MAX_POTION_COUNT; ++i )
		{
			if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion <= i )
			{
				_uiSpriteLife[i].spriteName = "icon_potion_dis";

				if( _uiSpriteLife[i].transform.childCount > 0 )
				{
					_uiSpriteLife[i].transform.GetChild(0).gameObject.SetActive( false );
				}
			}
			else
			{		
				_uiSpriteLife[i].spriteName = "icon_potion_nor";

				if( _uiSpriteLife[i].transform.childCount > 0 )
				{
					_uiSpriteLife[i].transform.GetChild(0).gameObject.SetActive( true );
				}
			}	
		}

		System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
		if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion > GameSetting.MAX_POTION_COUNT )
		{
			_uiLabelPotionTime.text = string.Empty;
			strBuilder.AppendFormat( "x{0}", MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion );
		}
		else if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iGamePotion == GameSetting.MAX_POTION_COUNT )
		{
			_uiLabelPotionTime.text = string.Empty;
		}
		else
		{
			strBuilder.Append( string.Empty );
		}
		_uiLabelPotion.text = strBuilder.ToString();
	}

	public void UpdateUserGameKey()
	{
		if( IsPVP == false )
			return;

		for( int i = 0; i < GameSetting.MAX_DUELPOTION_COUNT; ++i )
		{
			if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion <= i )
			{
				_uiSpriteKey[i].spriteName = "icon_dagger_off";
			}
			else
			{
				_uiSpriteKey[i].spriteName = "icon_dagger_on";
			}
		}

		System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
		if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion > GameSetting.MAX_DUELPOTION_COUNT )
		{
			_uiLabelKeyTime.text = string.Empty;
			strBuilder.AppendFormat( "x{0}", MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion - GameSetting.MAX_DUELPOTION_COUNT );
		}
		else if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iDuelPotion == GameSetting.MAX_DUELPOTION_COUNT )
		{
			_uiLabelKeyTime.text = string.Empty;
		}
		else
		{
			strBuilder.Append( string.Empty );
		}

		if( _uiLabelKey != null )
			_uiLabelKey.text = strBuilder.ToString();
	}

	public void UpdateUserGameScroll()
	{
		if( IsTower == false )
			return;

		for( int i = 0; i < GameSetting.MAX_SCROLL_COUNT; ++i )
		{
			if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion <= i )
			{
				_uiSpriteScroll[i].spriteName = "icon_scroll_off";
			}
			else
			{
				_uiSpriteScroll[i].spriteName = "icon_scroll_on";
			}
		}

		System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
		if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion > GameSetting.MAX_SCROLL_COUNT )
		{
			_uiLabelScrollTime.text = string.Empty;
			strBuilder.AppendFormat( "x{0}", MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion - GameSetting.MAX_SCROLL_COUNT );
		}
		else if( MonoSingleton<UserInfo>.Instance.CashInfo.sPotion.iTowerPotion == GameSetting.MAX_SCROLL_COUNT )
		{
			_uiLabelScrollTime.text = string.Empty;
		}
		else
		{
			strBuilder.Append( string.Empty );
		}

		if( _uiLabelScroll != null )
			_uiLabelScroll.text = strBuilder.ToString();
	}

	public void UpdateNewMail( bool isNew )
	{
		if( _goMailNew != null ) _goMailNew.SetActive( isNew );
	}

	public void OpenShop_Life()
	{
		GameObject goPanel = this.gameObject;

		if( MonoSingleton<UIManager>.Instance.GetPanelActive( G_ID.LOBBY_BATTLEROOM_INFO ) == true )
			goPanel = MonoSingleton<UIManager>.Instance.GetPanel( G_ID.LOBBY_BATTLEROOM_INFO ).gameObject;

		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_SHOP, goPanel ).SendMessage( "Set", (int)SHOP_KIND_IDX.SKI_POTION, SendMessageOptions.DontRequireReceiver );
		MonoSingleton<UIManager>.Instance.ClosePanel( goPanel );
	}

	public void OpenShop_Money()
	{
		GameObject goPanel = this.gameObject;

		if( MonoSingleton<UIManager>.Instance.GetPanelActive( G_ID.LOBBY_BATTLEROOM_INFO ) == true )
			goPanel = MonoSingleton<UIManager>.Instance.GetPanel( G_ID.LOBBY_BATTLEROOM_INFO ).gameObject;

		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_SHOP, goPanel ).SendMessage( "Set", (int)SHOP_KIND_IDX.SKI_GOLD, SendMessageOptions.DontRequireReceiver );
		MonoSingleton<UIManager>.Instance.ClosePanel( goPanel );
	}

	public void OpenShop_Crystal()
	{
		GameObject goPanel = this.gameObject;

		if( MonoSingleton<UIManager>.Instance.GetPanelActive( G_ID.LOBBY_BATTLEROOM_INFO ) == true )
			goPanel = MonoSingleton<UIManager>.Instance.GetPanel( G_ID.LOBBY_BATTLEROOM_INFO ).gameObject;

		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_SHOP, goPanel ).SendMessage( "Set", (int)SHOP_KIND_IDX.SKI_CASH, SendMessageOptions.DontRequireReceiver );
		MonoSingleton<UIManager>.Instance.ClosePanel( goPanel );
	}

	public void OpenShop_Mercenary()
	{
		GameObject goPanel = this.gameObject;

		if( MonoSingleton<UIManager>.Instance.GetPanelActive( G_ID.LOBBY_BATTLEROOM_INFO ) == true )
			goPanel = MonoSingleton<UIManager>.Instance.GetPanel( G_ID.LOBBY_BATTLEROOM_INFO ).gameObject;

		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_SHOP, goPanel ).SendMessage( "Set", (int)SHOP_KIND_IDX.SKI_HERO, SendMessageOptions.DontRequireReceiver );
		MonoSingleton<UIManager>.Instance.ClosePanel( goPanel );
	}

	public void OpenChatting()
	{
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.CHATTING );
	}

	public void OpenMail()
	{
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_MAIL, this.gameObject );
		MonoSingleton<UIManager>.Instance.ClosePanel( this.gameObject );
	}

	public void OpenSystemOption()
	{
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.SYSTEM_OPTION );
	}
}
