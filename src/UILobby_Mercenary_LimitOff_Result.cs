/*
 * Plays the limit-off result scene. SetMercenary opens a separate view panel, finds its numbered
 * character slots and effect node, and spawns a dressed 3D model for the main and sub mercenary.
 * SetValue opens a system panel showing the new max level and starts Result. After a fixed
 * five-second delay, Result shows success, moves the main model into the final slot, hides the sub
 * slot and the effect, and sets _bFinish, which is what lets BtnTouchExit close the scene.
 * OnDestroy tears down the view and system panels together with this one.
 */
using System.Collections;
using UnityEngine;

public class UILobby_Mercenary_LimitOff_Result : MonoBehaviour
{
	[SerializeField]
	private GameObject _goSuccess;

	[SerializeField]
	private Transform _goViewTopLeft;

	[SerializeField]
	private Transform _goViewBottomRight;

	/// <summary>
	/// _GoViewPanel and the four transforms below are set only by SetMercenary, which must run
	/// before SetValue's Result coroutine uses them.
	/// </summary>
	private GameObject _GoViewPanel;

	private Transform _tfMercenaryMain;

	private Transform _tfMercenarySub;

	private Transform _tfMercenaryMake;

	private Transform _tfEffect;

	private GameObject _goMercMain;

	/// <summary>
	/// Guards BtnTouchExit so the player can't leave before Result has finished.
	/// </summary>
	private bool _bFinish;

	private void OnDestroy()
	{
		// The companion panels are destroyed only while DestroyManager.UIManager is still truthy.
		if ((bool)DestroyManager.UIManager)
		{
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_MERCENARY_LIMITOFF_RESULT_SYSTEM);
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_MERCENARY_LIMITOFF_RESULT_VIEW);
		}
	}

	private void OnEnable()
	{
		// Points the view camera's viewport at this panel's two corner anchors each time the panel
		// is enabled.
		UIViewport component = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
		component.topLeft = _goViewTopLeft.transform;
		component.bottomRight = _goViewBottomRight.transform;
	}

	public void SetMercenary(byte _Mainbyte, byte _Subbyte)
	{
		UIPanel viewPanel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_LIMITOFF_RESULT_VIEW);
		_GoViewPanel = viewPanel.gameObject;
		// Slots "0", "1" and "2" under Character Root hold the main model, the sub model and the
		// place the main model moves to at the end.
		Transform transform = viewPanel.transform.FindChild("Character Root");
		_tfMercenaryMain = transform.FindChild("0");
		_tfMercenarySub = transform.FindChild("1");
		_tfMercenaryMake = transform.FindChild("2");
		_tfEffect = viewPanel.transform.FindChild("Effect");
		SetLobbyUnit(_Mainbyte, _Subbyte);
	}

	private void SetLobbyUnit(byte _Mainbyte, byte _Subbyte)
	{
		// byte.MaxValue marks an empty slot, so no model is built for it.
		if (_Mainbyte != byte.MaxValue)
		{
			MysticTower.SMERCENARY sMERCENARY = MonoSingleton<UserInfo>.Instance.HaveMercenary[_Mainbyte];
			MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(sMERCENARY.iMercIndex);
			if (mercenaryInfo != null)
			{
				LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercenaryInfo.lookIndex);
				FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
				// Missing look or face data closes this panel; in this main branch the sub
				// mercenary is still processed afterward, while the sub branch returns at once.
				if (lookInfo == null || faceInfo == null)
				{
					MonoSingleton<UIManager>.Instance.ClosePanel(base.gameObject);
				}
				else
				{
					// sex 1 loads the male prefab and any other value the female one, as a child
					// of the slot transform.
					_goMercMain = ((mercenaryInfo.sex != 1) ? MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "female", _tfMercenaryMain.gameObject) : MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "male", _tfMercenaryMain.gameObject));
					Animator componentInChildren = _goMercMain.GetComponent<Animator>();
					// Spear is the fallback; otherwise the weapon type comes from property2 of the
					// item in look part 5, narrowed to a byte before the enum cast.
					WeaponType weaponType = WeaponType.spear;
					ItemInfo itemInfo = ItemTable.GetItemInfo(lookInfo.parts[5]);
					if (itemInfo != null)
					{
						weaponType = (WeaponType)(byte)itemInfo.property2;
					}
					MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(componentInChildren, weaponType, mercenaryInfo.sex);
					EquipSetting equipSetting = null;
					equipSetting = _goMercMain.GetComponent<EquipSetting>();
					// Parts are swapped in a coroutine, so the model may still be changing when
					// this method returns.
					StartCoroutine(LoadCharacter(lookInfo, faceInfo, mercenaryInfo.sex, equipSetting));
					// The left effect takes the main mercenary's grade color and the right effect
					// the sub's.
					_GoViewPanel.GetComponent<UILobby_Mercenary_LimitOff_Result_View>()._EffectLeft.SetGradeColor(mercenaryInfo.grade_current);
				}
			}
		}
		if (_Subbyte == byte.MaxValue)
		{
			return;
		}
		MysticTower.SMERCENARY sMERCENARY2 = MonoSingleton<UserInfo>.Instance.HaveMercenary[_Subbyte];
		MercenaryInfo mercenaryInfo2 = tb_merc.GetMercenaryInfo(sMERCENARY2.iMercIndex);
		if (mercenaryInfo2 != null)
		{
			LookInfo lookInfo2 = MonoSingleton<TableManager>.Instance.GetLookInfo(mercenaryInfo2.lookIndex);
			FaceInfo faceInfo2 = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercenaryInfo2.faceIndex);
			if (lookInfo2 == null || faceInfo2 == null)
			{
				MonoSingleton<UIManager>.Instance.ClosePanel(base.gameObject);
				return;
			}
			// Only the main model is kept in a field, since Result animates and moves only that
			// one.
			GameObject gameObject = ((mercenaryInfo2.sex != 1) ? MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "female", _tfMercenarySub.gameObject) : MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "male", _tfMercenarySub.gameObject));
			Animator componentInChildren2 = gameObject.GetComponent<Animator>();
			WeaponType weaponType2 = WeaponType.spear;
			ItemInfo itemInfo2 = ItemTable.GetItemInfo(lookInfo2.parts[5]);
			if (itemInfo2 != null)
			{
				weaponType2 = (WeaponType)(byte)itemInfo2.property2;
			}
			MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(componentInChildren2, weaponType2, mercenaryInfo2.sex);
			EquipSetting equipSetting2 = null;
			equipSetting2 = gameObject.GetComponent<EquipSetting>();
			StartCoroutine(LoadCharacter(lookInfo2, faceInfo2, mercenaryInfo2.sex, equipSetting2));
			_GoViewPanel.GetComponent<UILobby_Mercenary_LimitOff_Result_View>()._EffectRight.SetGradeColor(mercenaryInfo2.grade_current);
		}
	}

	private IEnumerator LoadCharacter(LookInfo lookInfo, FaceInfo faceInfo, byte sex, EquipSetting _equipSetting)
	{
		// The loading-wait panel covers the parts change and is closed once
		// ChangeAllParts_Coroutine ends.
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT);
		yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(_equipSetting, lookInfo.parts, faceInfo.hairModel, faceInfo.hairTexture, faceInfo.faceTexture, sex));
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING_WAIT, false);
	}

	public void SetValue(short level)
	{
		// SetMaxLevel receives the short level widened to int.
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_LIMITOFF_RESULT_SYSTEM).GetComponent<UILobby_Mercenary_LimitOff_Result_System>().SetMaxLevel(level);
		StartCoroutine(Result());
	}

	private IEnumerator Result()
	{
		// Fixed wait before the success state; the exit button stays blocked meanwhile.
		yield return new WaitForSeconds(5f);
		_goSuccess.SetActive(true);
		UILobby_Mercenary_LimitOff_Result_System msg = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_LIMITOFF_RESULT_SYSTEM).GetComponent<UILobby_Mercenary_LimitOff_Result_System>();
		msg.ShowSuccess();
		Animator anim = _goMercMain.GetComponent<Animator>();
		anim.SetBool("Battle", false);
		anim.SetBool("LobbyIdle", true);
		MonoSingleton<EquipManager>.Instance.SetWeaponToBack(_goMercMain);
		// EmotionNum is set, one frame passes, and then CurrEmotionNum gets the same value, so the
		// animator sees the two parameters change on separate frames.
		anim.SetInteger("EmotionNum", 3);
		yield return null;
		anim.SetInteger("CurrEmotionNum", 3);
		// Reparenting with zero local position and rotation snaps the main slot onto the final
		// slot.
		_tfMercenaryMain.parent = _tfMercenaryMake;
		_tfMercenaryMain.localPosition = Vector3.zero;
		_tfMercenaryMain.localRotation = Quaternion.Euler(Vector3.zero);
		_tfMercenarySub.gameObject.SetActive(false);
		_tfEffect.gameObject.SetActive(false);
		_bFinish = true;
	}

	public void BtnTouchExit()
	{
		if (_bFinish)
		{
			// Destroyed, so that OnDestroy takes the view and system panels along.
			MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_LIMITOFF_RESULT, true);
			// SendMessage with DontRequireReceiver calls BtnTouchClose on the limit-off panel and
			// raises no error if nothing there handles it.
			MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_LIMITOFF).GetComponent<UILobby_Mercenary_LimitOff>().SendMessage("BtnTouchClose", SendMessageOptions.DontRequireReceiver);
		}
	}
}
