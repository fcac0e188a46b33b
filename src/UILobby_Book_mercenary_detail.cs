/*
 * Shows a preview of one mercenary chosen from a group of rarity variants: its name, grade colour,
 * skills, stats at an adjustable level and enchant, and a 3D model. OnEnable opens a model view
 * panel and a companion system panel and caches their components, so SetMerc can only work after
 * it has run. SetMerc fills the labels, passes the same record to the system panel, and reuses or
 * rebuilds the model before a coroutine dresses it. The level and enchant buttons change only
 * their two fields and rerun UpdateState, while OnDisable clears the model and closes both panels.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class UILobby_Book_mercenary_detail : MonoBehaviour
{
	[SerializeField]
	private GameObject	_goViewTopLeft;
	[SerializeField]
	private GameObject	_goViewBottomRight;
	
	#region 이미지 체인지 관련 정보
	[SerializeField] 
	private UILabel		_uiLabelLevel;
	[SerializeField] 
	private UILabel		_uiLabelLevelMax;
	[SerializeField]
	private UILabel		_uiLabelEnchant;
	[SerializeField] 
	private UISprite	_uiSpriteRarity;
	[SerializeField] 
	private UISprite[]	_uiSpriteSkillIcons = new UISprite[GameSetting.MAX_HAVE_SKILL_COUNT];
	[SerializeField]
	private UILabel		_uiLabelName;
	[SerializeField]
	private UILabel		_uiLabelStateName;
	[SerializeField]
	private UILabel		_uiLabelState;
	[SerializeField]
	private SpinWithMouse	_scSpinWithMouse;

	/// <summary>
	/// Preview level, starting at 30 and held between 1 and GameSetting.MAX_LIMIT_OFF_LEVEL by the
	/// level buttons; SetMerc does not reset it when another rarity is picked.
	/// </summary>
	private short		_Level	= 30;
	/// <summary>
	/// Preview enchant, starting at 0 and held between 0 and 5 by the enchant buttons.
	/// </summary>
	private byte		_Enchant;
	#endregion

	private EquipSetting				_scEquipSetting;					// 에쿱 데이터
	private UICamera_ViewSetting		_scCameraView;						// 현재 카메라 뷰 데이터
	private UILobby_Book_mercenary_detail_system _scSystem;					
	/// <summary>
	/// Sex of the model currently held in _scEquipSetting; SetMerc compares it with the new record
	/// to decide whether that model can be kept.
	/// </summary>
	private byte						_modelSex;							// 현재 모델의 성별

	/// <summary>
	/// SetMerc indexes this with rarity-1, and the whole array goes to the system panel, which
	/// reads its first three entries.
	/// </summary>
	public int[]						MercGroupIndex;						// [0]: 1성, [1]: 2성, [2]: 3성
	/// <summary>
	/// Record index of the mercenary on show; SetMerc stores it, and UpdateState and
	/// OnToolTip_Skill read it afterwards.
	/// </summary>
	private int							_currIndex;							// 현재의 데이터 인덱스

	void Awake()
	{
		// Builds the six stat captions one per line, in the same order UpdateState writes the
		// values, so the caption label and the value label line up row by row.
		StringBuilder builder = new StringBuilder();
		builder.AppendLine(TextTranslation.GetText(T_ID.WORD_ATTACK));
		builder.AppendLine(TextTranslation.GetText(T_ID.WORD_DEFENCE));
		builder.AppendLine(TextTranslation.GetText(T_ID.WORD_VITALITY));
		builder.AppendLine(TextTranslation.GetText(T_ID.WORD_ACTIVE_POINT));
		builder.AppendLine(TextTranslation.GetText(T_ID.WORD_CRITICAL_RATE));
        builder.AppendLine(TextTranslation.GetText(T_ID.WORD_CRITICAL_DAMAGE));
        _uiLabelStateName.text = builder.ToString();

        _uiLabelLevelMax.text = string.Format("/{0}", GameSetting.MAX_LIMIT_OFF_LEVEL);
	}

	void OnEnable()
	{
		// 카메라 뷰 세팅
		UIViewport vp	= MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
		// Points the shared view camera's viewport at this screen's two anchor objects, so the
		// model renders inside that rectangle.
		vp.topLeft		= this._goViewTopLeft.transform;
		vp.bottomRight	= this._goViewBottomRight.transform;

		// 뷰전용 판넬 연다.
		UIPanel panel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_BOOK_DETAIL_VIEW, null);

		// These components are looked up only on the first enable and kept afterwards.
		if (this._scCameraView == null)
		{
			this._scCameraView	= panel.GetComponent<UICamera_ViewSetting>();
		}

		// Dragging with the mouse rotates the character parent that SetMerc places the model
		// under.
		_scSpinWithMouse.target = _scCameraView.tfCharParent;

		UIPanel system = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_BOOK_DETAIL_SYSTEM, null);
		if( this._scSystem == null )
		{
            this._scSystem = system.GetComponent<UILobby_Book_mercenary_detail_system>();
		}
	}

	void OnDisable()
	{
		// 에쿱 객체 초기화
		if( this._scEquipSetting != null )
		{
            // The parts are cleared and the reference is then dropped, so the next SetMerc
            // instantiates a fresh model.
            this._scEquipSetting.PartsClear();
		}

		this._scEquipSetting	= null;

		// Hides any skill tooltip still open from this screen.
		UITooltip.ShowText( null );

		// 팝업 닫기
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_BOOK_DETAIL_VIEW, true);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_BOOK_DETAIL_SYSTEM, true);
	}

	public void SetMerc(int rarity)
	{
		// Info값을 받아온다.
		this._currIndex		= this.MercGroupIndex[rarity-1];	// 인덱스는 한칸씩 밀리는 현상이 있다.
		// Both the record and its name must exist; if either is missing, nothing on screen
		// changes.
		MercenaryInfo mercenaryInfo	= tb_merc.GetMercenaryInfo( this._currIndex );
		MercNameInfo mercName		= mercenaryInfo != null ? tb_text_merc.GetMercName( mercenaryInfo.index ) : null;

		if( mercenaryInfo != null && mercName != null)
		{
			_uiLabelName.text			= mercName.name;
            _uiLabelName.color = UtilityColor.GetGradeColor(mercenaryInfo.grade_current);
			this._scSystem.SetMercenary( mercenaryInfo );
			this._scSystem.SetRarityGroup( MercGroupIndex );

			// 표시 정보를 바꿔준다.
			_uiSpriteRarity.color							= UtilityColor.GetRarityBorderColor( mercenaryInfo.rarity );

			// 기본 스킬 자동 설정( 3개만 들어 온다 )
			UnitConditionInfo condition	= MonoSingleton<TableManager>.Instance.GetMercConditionInfo( mercenaryInfo.index );

			// A slot shows an icon only when a condition record exists and that slot's skill index
			// is above zero. Every other slot is hidden, so no icon from the previous mercenary
			// stays visible.
			for( int i = 0; i < GameSetting.MAX_HAVE_SKILL_COUNT; ++i )
			{
				if( condition != null )
				{
					AttackSkillInfo skill		= condition.cSkill[i];
					if( skill.nSkillIndex > 0 )
					{
						this._uiSpriteSkillIcons[i].spriteName	= Utility.GetSkillIconName( (int)skill.nSkillIndex, true );
						NGUITools.SetActive( _uiSpriteSkillIcons[i].gameObject, true );
					}
					else
					{
						NGUITools.SetActive( _uiSpriteSkillIcons[i].gameObject, false );
					}
				}
				else
				{
					NGUITools.SetActive( _uiSpriteSkillIcons[i].gameObject, false );
				}
			}

			
			// 미리보기 용 캐릭터를 생성 한다.
			LookInfo tmpViewLookTable	= MonoSingleton<TableManager>.Instance.GetLookInfo( mercenaryInfo.lookIndex );
			FaceInfo tmpViewFaceTable	= MonoSingleton<TableManager>.Instance.GetFaceInfo( mercenaryInfo.faceIndex );

			// Stats and model are refreshed only when both the look row and the face row exist.
			if( tmpViewLookTable != null && tmpViewFaceTable != null )
			{
                UpdateState();

                // An existing model is reused only when the newly chosen rarity has the same sex;
                // otherwise it is dropped and the male or female prefab is picked here.
                if (this._scEquipSetting != null && this._modelSex != mercenaryInfo.sex)
				{
					this._scEquipSetting.PartsClear();
					Destroy( this._scEquipSetting.gameObject );
					this._scEquipSetting	= null;
				}

                if (this._scEquipSetting == null )
				{
					this._modelSex	= mercenaryInfo.sex;
					GameObject tmpChar	= null;

					// Sex 1 takes the male prefab; any other value takes the female one.
					if( mercenaryInfo.sex == 1 )
					{
						tmpChar		= Instantiate( MonoSingleton<UnitManager>.Instance.goMale ) as GameObject;
					}
					else
					{
						tmpChar		= Instantiate( MonoSingleton<UnitManager>.Instance.goFemale ) as GameObject;
					}

					this._scEquipSetting	= tmpChar.GetComponent< EquipSetting >();
				}

				this._scEquipSetting.transform.parent			= this._scCameraView.tfCharParent;
				// Models that are not male are moved 0.04 units along the parent's x axis.
				this._scEquipSetting.transform.localPosition	= mercenaryInfo.sex == 1 ? Vector3.zero : Vector3.right * 0.04f;
				this._scEquipSetting.transform.localScale		= Vector3.one;
				this._scEquipSetting.transform.localRotation	= Quaternion.identity;
				this._scEquipSetting.gameObject.SetActive( true );

				Animator _animator			= this._scEquipSetting.GetComponent< Animator >();

				// 현재 무기 타입 계산
				WeaponType tmpWeaponType	= WeaponType.spear;
				// Part slot 5 of the look row is read as the weapon, and its item's property2
				// gives the weapon type. Spear stays as the default when no item is found, and the
				// type and sex together choose the animator controller.
				ItemInfo tmpWeaponItemTable	= ItemTable.GetItemInfo( tmpViewLookTable.parts[ 5 ] );

				if( tmpWeaponItemTable != null )
				{
					tmpWeaponType	= ( WeaponType )( byte )tmpWeaponItemTable.property2;
				}

				MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller( _animator, tmpWeaponType, mercenaryInfo.sex );

				// 로딩
				StartCoroutine( LoadCharacter( tmpViewLookTable, tmpViewFaceTable, mercenaryInfo.sex ) );
			}
		}
	}

	void UpdateState()
	{
		// The stats depend on the record index, level and enchant, so any change to one of these
		// three needs this rerun.
		SCharStatus mercStatus			= Utility.GetMercenaryStatus(this._currIndex, this._Level, this._Enchant);

		StringBuilder builder			= new StringBuilder();
		builder.AppendLine( Utility.InsertComma( mercStatus.iAtk ) );
		builder.AppendLine( Utility.InsertComma( mercStatus.iDef ) );
		builder.AppendLine( Utility.InsertComma( mercStatus.iHp ) );
		builder.AppendLine( Utility.InsertComma( mercStatus.iAP ) );
		// Crit values are scaled by 0.01 and printed with no decimals; for example, iCrt 1500
		// becomes 15 and prints "15%".
		builder.AppendFormat("{0:0}%\n", mercStatus.iCrt * 0.01);
		builder.AppendFormat("{0:0}%", mercStatus.iCrtFactor * 0.01);
		
		_uiLabelState.text				= builder.ToString();

		SetLevel( this._Level );
		SetEnchant( this._Enchant );
	}

	void SetLevel( short level )
	{
		this._uiLabelLevel.text = level.ToString();
	}

	void SetEnchant( byte enchant )
	{
		_uiLabelEnchant.text = string.Format( "+ {0}", enchant.ToString() );
	}

	/// <summary>
	/// Keeps the loading panel open until the equip manager's coroutine has applied parts, hair and
	/// face to the current model.
	/// </summary>
	IEnumerator LoadCharacter( LookInfo lookInfo, FaceInfo faceInfo, byte sex )
	{
		// 로딩 팝업 열기
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOADING_WAIT, null );

		yield return StartCoroutine( 
			MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine( this._scEquipSetting, lookInfo.parts,
			faceInfo.hairModel, faceInfo.hairTexture, faceInfo.faceTexture, sex ) );

		// 로딩 팝업 닫기
		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT, false );
	}

	public void BtnTouch_Exit()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel( this.gameObject, true );
	}

	public void BtnTouch_LevelUp()
	{
		// A step past the maximum is undone at once, so the value rests at the cap.
		this._Level++;
		if( this._Level > GameSetting.MAX_LIMIT_OFF_LEVEL )
		{
			this._Level		= GameSetting.MAX_LIMIT_OFF_LEVEL;
		}

		UpdateState();
	}

	public void BtnTouch_LevelDown()
	{
		this._Level--;
		if( this._Level < 1 )
		{
			this._Level		= 1;
		}

		UpdateState();
	}

	public void BtnTouch_EnchantUp()
	{
		// The cap of 5 is applied right after the increment.
		this._Enchant++;
		if( this._Enchant > 5 )
		{
			this._Enchant	= 5;
		}

		UpdateState();
	}

	public void BtnTouch_EnchantDown()
	{
		// Decrements only above zero, so the byte never wraps to 255.
		if( this._Enchant > 0 )
		{
			this._Enchant--;
		}

		if( this._Enchant <= 0 )
		{
			this._Enchant	= 0;
		}

		UpdateState();
	}

	public void OnToolTip_Skill(GameObject obj)
	{
		// The sender is named after its skill slot; an object named "2" reads cSkill[2].
		int idx		= int.Parse(obj.name);

		// 미리 보기 용 툴팁
		UnitConditionInfo condition	= MonoSingleton<TableManager>.Instance.GetMercConditionInfo( this._currIndex );
		// When a condition record exists, an empty slot hides the tooltip; when none exists, the
		// tooltip is left as it is.
		if( condition != null )
		{
			AttackSkillInfo skill		= condition.cSkill[ idx ];
			if( skill.nSkillIndex > 0 )
			{
				UITooltip.ShowSkill( skill.nSkillIndex, skill.byLevel, false, obj );
			}
			else
			{
				UITooltip.ShowText( null );
			}
		}
	}
}
