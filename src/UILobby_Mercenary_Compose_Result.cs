/*
 * Plays the mercenary compose result scene. SetMercenary opens the view panel, caches its
 * character slot transforms, and loads the two source mercenaries into slots "0" and "1", tinting
 * the left and right effects by their grades. SetValue loads the new mercenary into the "temp"
 * slot, remembers its iPosx, and starts Result. After five seconds Result shows the success card,
 * plays an emotion on the new model, moves it into slot "2", and hides the sources and the effect.
 * SetMercenary must run before SetValue, because SetValue and Result use the transforms it caches.
 */
using UnityEngine;
using System.Collections;
using MysticTower;

public class UILobby_Mercenary_Compose_Result : MonoBehaviour
{
	[SerializeField]
	private GameObject _goSuccess;
    [SerializeField]
    private Transform _goViewTopLeft;
    [SerializeField]
    private Transform _goViewBottomRight;

	private GameObject _GoViewPanel;
	private Transform _tfMercenary0;
	private Transform _tfMercenary1;
	private Transform _tfMercenary2;
	private Transform _tfMercenaryTemp;
	private Transform _tfEffect;

	/// <summary>
	/// Model spawned for the new mercenary (the bTemp call); Result animates it, so it must be set
	/// before Result resumes.
	/// </summary>
	private GameObject _goMerc;

	/// <summary>
	/// Set only at the end of Result; BtnTouchExit ignores taps until then.
	/// </summary>
	private bool _bFinish = false;

	/// <summary>
	/// HaveMercenary key of the new mercenary, copied from iPosx in SetValue and passed to
	/// ShowSuccessOption; 255 until then.
	/// </summary>
	private byte _NewByte = 255;

	/// <summary>
	/// Removes the system and view panels this component opens, but only while
	/// DestroyManager.UIManager is true.
	/// </summary>
	void OnDestroy()
	{
		if(DestroyManager.UIManager)
		{
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_MERCENARY_COMPOSE_RESULT_SYSTEM);
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_MERCENARY_COMPOSE_RESULT_VIEW);
		}
	}

	/// <summary>
	/// Points the view camera's UIViewport at the two corner transforms, so the 3D view is placed
	/// in the area they bound.
	/// </summary>
	void OnEnable()
	{
		UIViewport _viewPort = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
		_viewPort.topLeft = _goViewTopLeft.transform;
		_viewPort.bottomRight = _goViewBottomRight.transform;
	}

	public void SetMercenary(byte _Mainbyte, byte _Subbyte)
	{
		UIPanel panel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_COMPOSE_RESULT_VIEW, null);
		_GoViewPanel = panel.gameObject;

		// The view panel must have children named "Character Root", "0", "1", "2", "temp" and
		// "Effect"; FindChild returns null for a missing name and later uses would throw.
		Transform tfCharacter = panel.transform.FindChild("Character Root");
		_tfMercenary0 = tfCharacter.FindChild("0");
		_tfMercenary1 = tfCharacter.FindChild("1");
		_tfMercenary2 = tfCharacter.FindChild("2");
		_tfMercenaryTemp = tfCharacter.FindChild("temp");
		_tfEffect = panel.transform.FindChild("Effect");

		SetLobbyUnit(_Mainbyte, _Subbyte);
	}

	/// <summary>
	/// Spawns the owned mercenary stored under MercByte inside parent and returns its current
	/// grade. It returns 255 when MercByte is byte.MaxValue or the mercenary has no table row. A
	/// missing look or face row closes this panel and also returns 255.
	/// </summary>
	private byte SetMercenaryTarget(byte MercByte,Transform parent,bool bTemp = false)
	{
		byte _Grade = 255;
		if(MercByte != byte.MaxValue)
		{
			SMERCENARY _HaveMerc = MonoSingleton<UserInfo>.Instance.HaveMercenary[MercByte];
			
			MercenaryInfo _mercenaryInfo = tb_merc.GetMercenaryInfo(_HaveMerc.iMercIndex);
			if(_mercenaryInfo != null)
			{
				LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(_mercenaryInfo.lookIndex);
				FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(_mercenaryInfo.faceIndex);
				if (lookInfo == null || faceInfo == null) {
					MonoSingleton<UIManager>.Instance.ClosePanel(gameObject, true);
					return _Grade;
				}

				GameObject tempPlayer;
				// Sex 1 picks the male prefab; any other value picks female.
				if (_mercenaryInfo.sex == (byte)1){
					tempPlayer = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "male", parent.gameObject);
				}
				else{
					tempPlayer = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "female", parent.gameObject);
				}
				Animator animator = tempPlayer.GetComponent<Animator>();
				
				// Spear is the fallback when the weapon part has no item row; otherwise the item's
				// property2 is read as the weapon type.
				WeaponType _weaponType = WeaponType.spear;
				ItemInfo _itemInfo = ItemTable.GetItemInfo(lookInfo.parts[(int)ItemPart.weapon]);
				if(_itemInfo != null)
				{
					_weaponType = (WeaponType)(byte)_itemInfo.property2;
				}
				
				MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(animator, _weaponType, _mercenaryInfo.sex);
				
				EquipSetting equipSetting = null;
				equipSetting = tempPlayer.GetComponent<EquipSetting> ();
				
				// Parts load in a coroutine, so the grade below is returned before the model is
				// fully dressed.
				StartCoroutine(LoadCharacter (lookInfo, faceInfo, _mercenaryInfo.sex, equipSetting));

				_Grade = _mercenaryInfo.grade_current;

				// Only the temp load keeps its model for Result.
				if(bTemp)
					_goMerc = tempPlayer;
			}
		}

		return _Grade;
	}

	/// <summary>
	/// Same loading as the byte overload, but for a mercenary passed in directly rather than looked
	/// up in HaveMercenary, and no grade is returned.
	/// </summary>
	private void SetMercenaryTarget(SMERCENARY newMerc,Transform parent,bool bTemp = false)
	{
		SMERCENARY _newMerc = newMerc;

		MercenaryInfo _mercenaryInfo = tb_merc.GetMercenaryInfo(_newMerc.iMercIndex);
		{
			if(_mercenaryInfo != null)
			{
				LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(_mercenaryInfo.lookIndex);
				FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(_mercenaryInfo.faceIndex);
				if (lookInfo == null || faceInfo == null) {
					MonoSingleton<UIManager>.Instance.ClosePanel(gameObject, true);
					return ;
				}
				
				GameObject tempPlayer;
				if (_mercenaryInfo.sex == (byte)1){
					tempPlayer = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "male", parent.gameObject);
				}
				else{
					tempPlayer = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "female", parent.gameObject);
				}
				Animator animator = tempPlayer.GetComponent<Animator>();
				
				WeaponType _weaponType = WeaponType.spear;
				ItemInfo _itemInfo = ItemTable.GetItemInfo(lookInfo.parts[(int)ItemPart.weapon]);
				if(_itemInfo != null)
				{
					_weaponType = (WeaponType)(byte)_itemInfo.property2;
				}
				
				MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(animator, _weaponType, _mercenaryInfo.sex);
				
				EquipSetting equipSetting = null;
				equipSetting = tempPlayer.GetComponent<EquipSetting> ();
				
				StartCoroutine(LoadCharacter (lookInfo, faceInfo, _mercenaryInfo.sex, equipSetting));

				if(bTemp)
					_goMerc = tempPlayer;
			}
		}
	}

	private void SetLobbyUnit(byte _Mainbyte, byte _Subbyte)
	{
		// Each source's grade (255 for an empty slot) sets the colour of the matching side effect.
		_GoViewPanel.GetComponent<UILobby_Mercenary_Compose_Result_View>()._EffectLeft.SetGradeColor(SetMercenaryTarget(_Mainbyte,_tfMercenary0));
		_GoViewPanel.GetComponent<UILobby_Mercenary_Compose_Result_View>()._EffectRight.SetGradeColor(SetMercenaryTarget(_Subbyte,_tfMercenary1));
	}
	
	
	/// <summary>
	/// Shows LOADING_WAIT while EquipManager applies the look parts, hair model, hair texture and
	/// face texture, then closes it.
	/// </summary>
	IEnumerator LoadCharacter (LookInfo lookInfo, FaceInfo faceInfo, byte sex, EquipSetting _equipSetting)
	{
		MonoSingleton<UIManager>.Instance.OpenPanel (G_ID.LOADING_WAIT, null);

		yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(_equipSetting,
		                                                                                      lookInfo.parts,
		                                                                                      faceInfo.hairModel,
		                                                                                      faceInfo.hairTexture,
		                                                                                      faceInfo.faceTexture,
		                                                                                      sex));
		MonoSingleton<UIManager>.Instance.ClosePanel (G_ID.LOADING_WAIT, false);
	}

	public void SetValue(SMERCENARY newMerc)
	{
		// Opens the system panel now; Result fills it later.
		UILobby_Mercenary_Compose_Result_System msg = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_COMPOSE_RESULT_SYSTEM,null).GetComponent<UILobby_Mercenary_Compose_Result_System>();

		// Stored so that Result can look the new mercenary up in HaveMercenary.
		_NewByte = newMerc.iPosx;

		SetMercenaryTarget(newMerc,_tfMercenaryTemp,true);

		StartCoroutine(Result());
	}

	IEnumerator Result()
	{
		// Five-second reveal; exit stays blocked meanwhile.
		yield return new WaitForSeconds(5f);

		_goSuccess.SetActive(true);

		// OpenPanel is called again only to reach the system component; ShowSuccessOption fills
		// the labels and ShowSuccess reveals them.
		UILobby_Mercenary_Compose_Result_System msg = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_COMPOSE_RESULT_SYSTEM,null).GetComponent<UILobby_Mercenary_Compose_Result_System>();
		msg.ShowSuccessOption(_NewByte);
		msg.ShowSuccess();
		
		Animator anim = _goMerc.GetComponent<Animator>();
		anim.SetBool ("Battle", false);
		anim.SetBool ("LobbyIdle",true);
		MonoSingleton<EquipManager>.Instance.SetWeaponToBack(_goMerc);
		anim.SetInteger ("EmotionNum", 3);
		// CurrEmotionNum is set one frame after EmotionNum, so the animator receives them on
		// separate frames.
		yield return null;
		anim.SetInteger ("CurrEmotionNum", 3);

		// Reparenting the temp slot under slot 2 with zero offsets puts the new model in the final
		// position.
		_tfMercenaryTemp.parent = _tfMercenary2;
		_tfMercenaryTemp.localPosition = Vector3.zero;
		_tfMercenaryTemp.localRotation = Quaternion.Euler(Vector3.zero);
		
		_tfMercenary0.gameObject.SetActive(false);
		_tfMercenary1.gameObject.SetActive(false);
		_tfEffect.gameObject.SetActive(false);

		_bFinish = true;
	}

	/// <summary>
	/// Closes the result and compose panels and destroys the detail info panel, only after _bFinish
	/// is set.
	/// </summary>
	public void BtnTouchExit()
	{
		if(!_bFinish)
			return;
		
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_COMPOSE_RESULT,true);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_COMPOSE,true);
		MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO);
	}
}
