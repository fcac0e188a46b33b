/*
 * Runs the draw-result screen, which shows either a drawn item's icon or a 3D mercenary model.
 * OnEnable points the second view camera's viewport at two corner objects and opens the view and
 * system panels, caching their components. ShowItem and ShowMercenary set the system panel's mode
 * and buy type, then start a coroutine. That coroutine shows a loading panel, loads the assets and
 * hands the result to UIShop_PickItem_System for its texts. The current character's EquipSetting
 * is shared state; it is cleared when this object is disabled or a new mercenary is shown.
 */
using UnityEngine;
using System.Collections;

public class UIShop_PickItem :  MonoBehaviour
{
	[SerializeField] 		GameObject				_goViewTopLeft;
	[SerializeField]		GameObject				_goViewBottomRight;
	[SerializeField]		UITexture				_uiTextureBG;

	private				EquipSetting				_scEquipSetting;
	private				UICamera_ViewSetting		_scView;
	private 			UIShop_PickItem_System		_scPickSystem;
	private				GameObject					goCurrCharacter;
	private				bool						_oneMore;

	void OnEnable()
	{
		// 3D뷰포트 설정
		UIViewport viewport = MonoSingleton<UIManager>.Instance.goViewCamera2.GetComponent<UIViewport>();
		viewport.topLeft = _goViewTopLeft.transform;
		viewport.bottomRight = _goViewBottomRight.transform;
		
		// UI세팅
		UIPanel panel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_PICK_ITEM_VIEW,null);
		// The components are looked up only while the cached reference is null, so later enables
		// reuse them.
		if(_scView == null)
			_scView = panel.GetComponent<UICamera_ViewSetting>();

		UIPanel panel2 = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_PICK_ITEM_SYSTEM,null);
		if(_scPickSystem == null)
			_scPickSystem = panel2.GetComponent<UIShop_PickItem_System>();

		//튜토리얼
		if(TutorialManager.Instance.IsTutorialOpen(TUTORIAL_ID.SHOP))
		{
			TutorialManager.Instance.SendMessage("Step_5_Shop", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDisable()
	{
		if(_scEquipSetting != null)
		{
			_scEquipSetting.PartsClear();
		}
		_scEquipSetting = null;
	}

	/// <summary>
	/// An item result leaves any mercenary model untouched; it only grays the background and loads
	/// the icon. Nothing loads when the item index has no table entry.
	/// </summary>
	public void ShowItem(MysticTower.SITEM item, bool OneMore = false, byte _buyType = 255)
	{
		_oneMore = OneMore;
		_scPickSystem.bMode = false;
		_scPickSystem.buyType = _buyType;

		//Load Item
		ItemInfo info = ItemTable.GetItemInfo(item.iItemIndex);
		if(info != null)
		{
			_uiTextureBG.color = Color.gray;
			StartCoroutine(LoadItem(info));
		}
	}

	/// <summary>
	/// 용병 뽑기 결과 화면.
	/// </summary>
	/// <param name="info">용병 정보.</param>
	/// <param name="OneMore">더 뽑기 버튼 활성화 여부</param>
	/// <param name="_buyType">구매 타입</param>
	public void ShowMercenary(MysticTower.SMERCENARY info, bool OneMore = false, byte _buyType = 255)
	{
		if(_scEquipSetting != null)
		{
			_scEquipSetting.PartsClear();
		}
		_oneMore = OneMore;
		_scPickSystem.bMode = true;
		_scPickSystem.buyType = _buyType;

		// The previous model is destroyed before a new one is made, so only one character sits
		// under the view's parent.
		if(goCurrCharacter != null)
		{
			Object.DestroyImmediate(goCurrCharacter);
		}

		//Load Character
		MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(info.iMercIndex);
		if(mercInfo != null)
		{
			LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercInfo.lookIndex);
			FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercInfo.faceIndex);

			if(lookInfo != null && faceInfo != null)
			{
				// A sex of 1 uses the male prefab, and any other value uses the female prefab.
				if(mercInfo.sex == 1)
					goCurrCharacter = Instantiate(MonoSingleton<UnitManager>.Instance.goMale) as GameObject;
				else
					goCurrCharacter = Instantiate(MonoSingleton<UnitManager>.Instance.goFemale) as GameObject;

				goCurrCharacter.transform.parent = _scView.tfCharParent;
				goCurrCharacter.transform.localPosition = Vector3.zero;
				goCurrCharacter.transform.localScale = Vector3.one;
				goCurrCharacter.transform.localRotation = Quaternion.identity;

				goCurrCharacter.SetActive(true);
				_scEquipSetting = goCurrCharacter.GetComponent<EquipSetting>();

				Animator anim = goCurrCharacter.GetComponent<Animator>();
				// The animator controller depends on the weapon type, which is read from property2
				// of the item in look part 5. Spear is used when that item is missing.
				WeaponType weaponType = WeaponType.spear;
				ItemInfo weaponInfo = ItemTable.GetItemInfo(lookInfo.parts[5]);
				if (weaponInfo != null)
				{
					weaponType = (WeaponType)(byte)weaponInfo.property2;
				}
				MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(anim, weaponType, mercInfo.sex);				
				
				StartCoroutine(LoadMercenary(mercInfo, lookInfo, faceInfo));
			}
		}
	}
	
	IEnumerator LoadMercenary(MercenaryInfo mercenaryInfo, LookInfo lookInfo, FaceInfo faceInfo)
	{
		_scPickSystem.ShowNext(_oneMore);


		UIManager.Instance.OpenPanel(G_ID.LOADING_WAIT, null);
		yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(_scEquipSetting, lookInfo.parts, faceInfo.hairModel, faceInfo.hairTexture, faceInfo.faceTexture, mercenaryInfo.sex));

		Animator anim = goCurrCharacter.GetComponent<Animator>();
		anim.SetBool("Battle", false);
		anim.SetBool("LobbyIdle", true);
		MonoSingleton<EquipManager>.Instance.SetWeaponToBack( goCurrCharacter.gameObject );

		// Integer Range(1, 7) returns 1 to 6, and a 6 is remapped to 7, so the emotion is 1 to 5
		// or 7.
		int rand = UnityEngine.Random.Range(1, 7);
		if (rand == 6)
		{
			rand = 7;
		}
		anim.SetInteger("EmotionNum", rand);

		// CurrEmotionNum is set one frame after EmotionNum, so the animator receives the two
		// values on separate frames.
		yield return null;
		anim.SetInteger("CurrEmotionNum", rand);

		UIManager.Instance.ClosePanel(G_ID.LOADING_WAIT, false);

		_scPickSystem.SetMercenary(mercenaryInfo);

		//튜토리얼
		if(TutorialManager.Instance.IsTutorialOpen(TUTORIAL_ID.SHOP))
		{
			yield return new WaitForSeconds(1.0f);
			TutorialManager.Instance.SendMessage("Step_5_1_Shop", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Waits until the icon texture is loaded into the system panel's texture before showing it.
	/// The icon name depends on the player's gender.
	/// </summary>
	IEnumerator LoadItem(ItemInfo info)
	{
		_scPickSystem.ShowNext(_oneMore);
		
		UIManager.Instance.OpenPanel(G_ID.LOADING_WAIT, null);
		yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Texture(Utility.GetItemIconAddress(info), Utility.GetItemIconName(info, UserInfo.Instance.CharInfo.iGender),  _scPickSystem.UITextureIcon));
		UIManager.Instance.ClosePanel(G_ID.LOADING_WAIT, false);

		NGUITools.SetActive(_scPickSystem.UITextureIcon.gameObject, true);

		_scPickSystem.SetItem(info);

		//튜토리얼
		if(TutorialManager.Instance.IsTutorialOpen(TUTORIAL_ID.SHOP))
		{
			yield return new WaitForSeconds(1.0f);
			TutorialManager.Instance.SendMessage("Step_8_Shop", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SetMoreInfo(ShopInfo cShopInfo)
	{
		_scPickSystem.SetOneMore(cShopInfo);
	}
}
