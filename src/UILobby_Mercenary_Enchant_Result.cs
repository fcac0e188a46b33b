/*
 * Plays out the result screen of a mercenary enchant. SetMercenary opens the 3D view panel, finds
 * its character slots and loads the models of the main and material mercenaries by their slot
 * index, where 255 means no mercenary. SetValue records the outcome and the updated mercenary,
 * shows the level or bonus-rate change on the system panel and starts Result. After four seconds
 * Result shows the success or failure texture, plays an emotion on the main model and leaves that
 * model alone on stage. BtnTouchExit does nothing until Result has finished, and SetMercenary must
 * run before SetValue because the failure text and Result read state that SetMercenary sets.
 */
using UnityEngine;
using System.Collections;

public class UILobby_Mercenary_Enchant_Result : MonoBehaviour {
	[SerializeField]
	private Transform _goViewTopLeft;
	[SerializeField]
	private Transform _goViewBottomRight;

	[SerializeField]
	private UITexture	_uiTextureS;
	[SerializeField]
	private UITexture	_uiTextureF;

	/// <summary>
	/// Root of the view panel opened by SetMercenary; its Result_View component supplies the
	/// effects that are colored by grade.
	/// </summary>
	private GameObject	_GoViewPanel		= null;
	/// <summary>
	/// Slots under the view panel's "Character Root" child, named "0", "1" and "2": the main
	/// mercenary's model, the material's model, and the place the main model is moved to when
	/// Result ends.
	/// </summary>
	private Transform	_tfMercenaryMain	= null;
	private Transform	_tfMercenarySub		= null;
	private Transform	_tfMercenaryMake	= null;
	/// <summary>
	/// Effect child of the view panel, hidden when Result ends.
	/// </summary>
	private Transform	_tfEffect			= null;

	/// <summary>
	/// Model loaded for the main mercenary, whose Animator Result drives; it is only set when the
	/// main slot index is not 255 and its look and face entries exist.
	/// </summary>
	private GameObject	_goMercMain			= null;

	/// <summary>
	/// Set at the end of Result; until then BtnTouchExit ignores taps.
	/// </summary>
	private bool _bFinish			= false;
	
	/// <summary>
	/// Set on success so that the first exit tap shows the stat comparison instead of leaving.
	/// </summary>
	private bool _bShowOption		= false;

	private bool _bResult 			= false;
	/// <summary>
	/// Enchant level after the attempt; at GameSetting.MAX_ENCHANT_LEVEL or above, exiting closes
	/// the enchant panel.
	/// </summary>
	private byte _nUpCount 			= 0;

	/// <summary>
	/// _MercBefore is the main mercenary as read in SetLobbyUnit, and _MercAfter is the one passed
	/// to SetValue; together they feed the bonus-rate and stat comparisons.
	/// </summary>
	private MysticTower.SMERCENARY	_MercBefore;
	private MysticTower.SMERCENARY	_MercAfter;

// MonoBehaviour Event --------------------------------------------------------
	void OnEnable() {
		// Points the shared view camera's viewport at this panel's corner markers so the 3D view
		// is drawn inside this panel.
		UIViewport viewport	= MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
		viewport.topLeft	= _goViewTopLeft.transform;
		viewport.bottomRight= _goViewBottomRight.transform;
	}

	
	void OnDisable() {
		
		// Skipped once the UI manager is being torn down; otherwise closing the result also closes
		// the system and view panels it opened.
		if( DestroyManager.UIManager == false )
			return;

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_MERCENARY_ENCHANT_RESULT_SYSTEM, true );

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_MERCENARY_ENCHANT_RESULT_VIEW, true );
	}
// Function -------------------------------------------------------------------
	public void SetMercenary(byte _Mainbyte, byte _Subbyte)
	{
		// The view panel must hold "Character Root" with children "0", "1" and "2", plus an
		// "Effect" child; these lookups fill the slot fields that SetLobbyUnit and Result use.
		UIPanel panel				= MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_MERCENARY_ENCHANT_RESULT_VIEW, null);
		_GoViewPanel				= panel.gameObject;
		Transform tf				= panel.transform.FindChild("Character Root");
		_tfMercenaryMain			= tf.FindChild("0");
		_tfMercenarySub				= tf.FindChild("1");
		_tfMercenaryMake			= tf.FindChild("2");
		_tfEffect					= panel.transform.FindChild("Effect");
		SetLobbyUnit(_Mainbyte, _Subbyte);
	}

	void SetLobbyUnit(byte _Mainbyte, byte _Subbyte)
	{
		MysticTower.SMERCENARY merc;
		
		// 255 is the empty-slot value, so the main model is only loaded for a real index, and this
		// is the only place _MercBefore is set.
		if(_Mainbyte != 255)
		{
			merc					= MonoSingleton<UserInfo>.Instance.HaveMercenary[_Mainbyte];
			_MercBefore				= merc;
			MercenaryInfo info		= tb_merc.GetMercenaryInfo(merc.iMercIndex);
			if(info != null)
			{
				LookInfo look			= MonoSingleton<TableManager>.Instance.GetLookInfo(info.lookIndex);
				FaceInfo face			= MonoSingleton<TableManager>.Instance.GetFaceInfo(info.faceIndex);
				if(look == null ||
				   face == null)
				{
					// If the look or face table entry is missing, this result panel is closed
					// instead of showing a half-built model.
					MonoSingleton<UIManager>.Instance.ClosePanel(gameObject,true);
				}
				else
				{

				   	// Sex 1 picks the male prefab and any other value picks the female one; the
				   	// model is created under the main slot.
				   	if(info.sex == 1)
					{
						_goMercMain		= MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "male",_tfMercenaryMain.gameObject);
					}
				   	else
				   	{
						 _goMercMain		= MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "female",_tfMercenaryMain.gameObject);
				  	}
	
					Animator anim			= _goMercMain.GetComponent<Animator>();

					// Spear is the fallback weapon type when the right-hand weapon part has no
					// item entry; otherwise the item's property2 is used as the type, and the type
					// selects the animator controller.
					WeaponType weaponType	= WeaponType.spear;
					ItemInfo item			= ItemTable.GetItemInfo(look.parts[(int)MysticTower.EQUIP.EQUIP_WEAPON_RIGHT]);
					if (item != null) {
						weaponType	= (WeaponType)item.property2;
					}
					MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller( anim, weaponType, info.sex );

					EquipSetting setting = null;
					setting				= _goMercMain.GetComponent<EquipSetting>();
					// Equipment is applied by a coroutine started here, and the left effect takes
					// the color of the mercenary's current grade.
					StartCoroutine( LoadCharacter( look, face, info.sex, setting ));
					_GoViewPanel.GetComponent<UILobby_Mercenary_Enchant_Result_View>()._EffectLeft.SetGradeColor( info.grade_current );

				}
			}
		}
		// The material mercenary goes through the same steps into slot "1", but its model is not
		// kept in a field and it does not set _MercBefore; its grade colors the right effect.
		if(_Subbyte != 255)
		{
			merc				= MonoSingleton<UserInfo>.Instance.HaveMercenary[_Subbyte];
			MercenaryInfo info	= tb_merc.GetMercenaryInfo(merc.iMercIndex);
			if(info != null)
			{
				LookInfo look		= MonoSingleton<TableManager>.Instance.GetLookInfo(info.lookIndex);
				FaceInfo face		= MonoSingleton<TableManager>.Instance.GetFaceInfo(info.faceIndex);
				if(look == null ||
				   face == null)
				{
					MonoSingleton<UIManager>.Instance.ClosePanel(gameObject,true);
				}
				else
				{
					GameObject goPlayerSub;
				   	if(info.sex == 1)
					{
						goPlayerSub	= MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "male",_tfMercenarySub.gameObject);
					}
				   	else
				   	{
						goPlayerSub	= MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "female",_tfMercenarySub.gameObject);
				  	}
	
					Animator anim = goPlayerSub.GetComponent<Animator>();
					WeaponType weaponType	= WeaponType.spear;
					ItemInfo item			= ItemTable.GetItemInfo(look.parts[(int)MysticTower.EQUIP.EQUIP_WEAPON_RIGHT]);
					if (item != null) {
						weaponType	= (WeaponType)item.property2;
					}
					MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller( anim, weaponType, info.sex );

					EquipSetting setting = null;
					setting				= goPlayerSub.GetComponent<EquipSetting>();
					StartCoroutine( LoadCharacter( look, face, info.sex, setting ));
					_GoViewPanel.GetComponent<UILobby_Mercenary_Enchant_Result_View>()._EffectRight.SetGradeColor( info.grade_current );

				}
			}
		}
	}

	/// <summary>
	/// Shows the loading-wait panel while EquipManager swaps every equipment part plus the hair
	/// model, hair texture and face texture, then closes it; both models start this coroutine, so
	/// both runs use the same wait panel id.
	/// </summary>
	IEnumerator LoadCharacter( LookInfo lookInfo, FaceInfo faceInfo, byte sex, EquipSetting _equipSetting ) {
	
		MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOADING_WAIT, null);

		yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(_equipSetting,lookInfo.parts, faceInfo.hairModel, faceInfo.hairTexture, faceInfo.faceTexture, sex));

		MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOADING_WAIT, false);
	}


	public void SetValue(bool success, MysticTower.SMERCENARY sMerc)
	{
		_bResult = success;
		
		_nUpCount = sMerc.iUpCount;

		_MercAfter = sMerc;
		
		// On success the new level is shown, e.g. an iUpCount of 7 gives "+7"; on failure the
		// bonus rate before and after is shown, e.g. 10 then 15 shows 15% with (+5%).
		UILobby_Mercenary_Enchant_Result_System msg	= MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_ENCHANT_RESULT_SYSTEM, null).GetComponent<UILobby_Mercenary_Enchant_Result_System>();
		if ( success ) {
			msg.SetEnchant(sMerc.iUpCount);
		}
		else {
			msg.SetEnchantFailedPoint(_MercBefore.iBonusRate, _MercAfter.iBonusRate);
		}

		StartCoroutine(Result());

	}

	IEnumerator Result()
	{
		// The outcome texture, message and emotion appear only after this four-second wait.
		yield return new  WaitForSeconds(4.0f);
		
		NGUITools.SetActive(_uiTextureS.gameObject, _bResult);
		NGUITools.SetActive(_uiTextureF.gameObject, !_bResult);		
		

		// The system panel is fetched through OpenPanel again so its success or failure part can
		// be switched on.
		UILobby_Mercenary_Enchant_Result_System msg	= MonoSingleton<UIManager>.Instance.OpenPanel( G_ID.LOBBY_MERCENARY_ENCHANT_RESULT_SYSTEM, null).GetComponent<UILobby_Mercenary_Enchant_Result_System>();
		if ( _bResult ) {
			msg.ShowSuccess();
			_bShowOption = true;
		}
		else {
			msg.ShowFailed();
		}

		// The main model leaves its battle pose for the lobby idle and has its weapon moved to its
		// back before the emotion is set.
		Animator anim	= _goMercMain.GetComponent<Animator>();
		anim.SetBool("Battle",false);
		anim.SetBool("LobbyIdle",true);
		MonoSingleton<EquipManager>.Instance.SetWeaponToBack( _goMercMain );

		if(_bResult)
		{
			// EmotionNum is set one frame before CurrEmotionNum.
			anim.SetInteger("EmotionNum",(int)eAniEmotionState.eSmile);
			yield return null;
			anim.SetInteger("CurrEmotionNum",(int)eAniEmotionState.eSmile);
		}
		else
		{
			anim.SetInteger("EmotionNum",(int)eAniEmotionState.eFail);
			yield return null;
			anim.SetInteger("CurrEmotionNum",(int)eAniEmotionState.eFail);
		}
		
		// The main model's slot is moved under slot "2" with zero local position and rotation, and
		// then the material model and the effect are hidden.
		_tfMercenaryMain.parent		= _tfMercenaryMake;
		_tfMercenaryMain.localPosition		= Vector3.zero;
		_tfMercenaryMain.localRotation		= Quaternion.Euler(Vector3.zero);
		
		
		_tfMercenarySub.gameObject.SetActive(false);
		_tfEffect.gameObject.SetActive(false);
		_bFinish	= true;
	}

	/// <summary>
	/// The first tap after a success only opens the stat comparison and clears _bShowOption; the
	/// tap after that, or the first tap after a failure, takes the else branch.
	/// </summary>
	public void BtnTouchExit() 
	{ 
		if( _bFinish == false)
			return ;

		if(_bShowOption)
		{
			_bShowOption = false;
			UILobby_Mercenary_Enchant_Result_System msg	= MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_ENCHANT_RESULT_SYSTEM, null).GetComponent<UILobby_Mercenary_Enchant_Result_System>();
			msg.ShowSuccessOption(_MercBefore, _MercAfter);
		}
		else
		{
			// Writes the updated mercenary into the owned list under its own position, replacing
			// the entry read in SetLobbyUnit.
			MonoSingleton<UserInfo>.Instance.HaveMercenary[_MercAfter.iPosx]	= _MercAfter;

			UILobby_Mercenary_Enchant uiEnchant	= MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_ENCHANT).GetComponent<UILobby_Mercenary_Enchant>();
			if (uiEnchant != null)
			{
				// At or above the maximum level the enchant panel is closed; otherwise it moves to
				// its next state with the same mercenary chosen again as main, and this result
				// panel is closed in both cases.
				if (_nUpCount >= GameSetting.MAX_ENCHANT_LEVEL) {
					uiEnchant.BtnTouchClose();
				} else {
					uiEnchant.ShowNextState();
					uiEnchant.SetMainMercenary( _MercAfter.iPosx );
				}
			}
			MonoSingleton<UIManager>.Instance.ClosePanel( G_ID.LOBBY_MERCENARY_ENCHANT_RESULT, true);
		}
	}
}
