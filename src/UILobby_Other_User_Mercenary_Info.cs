/*
 * Shows another player's mercenaries as a sortable portrait grid next to a rotatable 3D model of
 * the selected one. On enable it restores the saved sort settings, opens the view and system
 * panels, builds the grid and selects the grid's first portrait. Selecting a portrait rebuilds the
 * model through ClearPrefab, SetMercenary and LoadCharacter, and passes the data to the system
 * panel for its text. Portraits stay in _havePortraitMercenary, so later list and sort updates
 * reuse them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UILobby_Other_User_Mercenary_Info : MonoBehaviour
{
	[SerializeField]
	private UIGrid _uiGrid;

	[SerializeField]
	private GameObject _goPortraitMercenary_big;

	[SerializeField]
	private UILabel _uiLabelSortUpDown;

	[SerializeField]
	private UILabel _uiLabelSortType;

	[SerializeField]
	private UILabel _uiLabelMercenaryCount;

	[SerializeField]
	private GameObject _goSelect;

	[SerializeField]
	private GameObject _goViewTopLeft;

	[SerializeField]
	private GameObject _goViewBottomRight;

	private UICamera_ViewSetting _scCameraView;

	private UILobby_Other_User_mercenary_Info_system _scSystem;

	private GameObject _goCurrCharacter;

	private EquipSetting _scEquipSetting;

	[SerializeField]
	private SpinWithMouse _scSpinWithMouse;

	private bool _bSortUp;

	private eSortType_Merc _eSortType;

	/// <summary>
	/// Portraits keyed by iPosx; UpdateList and SetMercenary index it directly, so every listed
	/// position must already have an entry.
	/// </summary>
	private Dictionary<byte, UIPortrait_MercenaryInfo> _havePortraitMercenary = new Dictionary<byte, UIPortrait_MercenaryInfo>();

	/// <summary>
	/// byte.MaxValue means no mercenary is shown, so the first SetMercenary after enable is never
	/// skipped; OnDisable resets it for that reason.
	/// </summary>
	private byte _bySelectPosX = byte.MaxValue;

	private void OnEnable()
	{
		// Direction is stored as 1 for ascending and 0 for descending. The type is stored as its
		// enum integer. The first run writes ascending and eNone as defaults.
		if (PlayerPrefs.HasKey("Sort_Mercenary"))
		{
			_bSortUp = (PlayerPrefs.GetInt("Sort_Mercenary") == 1);
		}
		else
		{
			_bSortUp = true;
			PlayerPrefs.SetInt("Sort_Mercenary", 1);
		}
		if (PlayerPrefs.HasKey("SortType_Mercenary"))
		{
			_eSortType = (eSortType_Merc)PlayerPrefs.GetInt("SortType_Mercenary");
		}
		else
		{
			_eSortType = eSortType_Merc.eNone;
			PlayerPrefs.SetInt("SortType_Mercenary", (int)_eSortType);
		}
		// Limits the shared view camera to the rectangle between this panel's two corner markers.
		UIViewport viewport = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
		viewport.topLeft = _goViewTopLeft.transform;
		viewport.bottomRight = _goViewBottomRight.transform;
		UIPanel uIPanel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_OTHER_USER_MERCENARY_VIEW, null);
		if (_scCameraView == null)
		{
			_scCameraView = uIPanel.GetComponent<UICamera_ViewSetting>();
		}
		UIPanel uIPanel2 = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_OTHER_USER_MERCENARY_SYSTEM, null);
		if (_scSystem == null)
		{
			_scSystem = uIPanel2.GetComponent<UILobby_Other_User_mercenary_Info_system>();
		}
		_scSpinWithMouse.target = _scCameraView.tfCharParent;
		UpdateHaveMercenaryList();
		if (MonoSingleton<GameManager>.Instance.OtherMercenarys.Count > 0)
		{
			UIPortrait_MercenaryInfo firstPortrait = _uiGrid.GetChild(0).GetComponent<UIPortrait_MercenaryInfo>();
			SetMercenary(firstPortrait.MercPosX);
		}
	}

	private void OnDisable()
	{
		UITooltip.ShowText(null);
		_bySelectPosX = byte.MaxValue;
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_OTHER_USER_MERCENARY_SYSTEM, true);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_OTHER_USER_MERCENARY_VIEW, true);
	}

	public void SetMercenary(byte iPosX)
	{
		// Picking the mercenary already on screen does nothing, so the same model isn't torn down
		// and reloaded.
		if (_bySelectPosX == iPosX)
		{
			return;
		}
		_bySelectPosX = iPosX;
		// The old model is destroyed first, so only one character sits under the parent at a time.
		ClearPrefab();
		MysticTower.SMERCENARY merc = MonoSingleton<GameManager>.Instance.OtherMercenarys.Find((MysticTower.SMERCENARY search) => search.iPosx == iPosX);
		MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(merc.iMercIndex);
		if (mercenaryInfo != null)
		{
			LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercenaryInfo.lookIndex);
			FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
			// A missing look or face row closes the whole panel instead of showing a half-built
			// model.
			if (lookInfo == null || faceInfo == null)
			{
				MonoSingleton<UIManager>.Instance.ClosePanel(base.gameObject, true);
				return;
			}
			_scSystem.SetMercenary(mercenaryInfo, merc);
			if (mercenaryInfo.sex == 1)
			{
				_goCurrCharacter = (UnityEngine.Object.Instantiate(MonoSingleton<UnitManager>.Instance.goMale) as GameObject);
			}
			else
			{
				_goCurrCharacter = (UnityEngine.Object.Instantiate(MonoSingleton<UnitManager>.Instance.goFemale) as GameObject);
			}
			_goCurrCharacter.transform.parent = _scCameraView.tfCharParent;
			// Sex 1 uses the male prefab shifted 0.04 units left. Any other value uses the female
			// prefab shifted 0.01.
			_goCurrCharacter.transform.localPosition = ((mercenaryInfo.sex != 1) ? (Vector3.left * 0.01f) : (Vector3.left * 0.04f));
			_goCurrCharacter.transform.localScale = Vector3.one;
			_goCurrCharacter.transform.localRotation = Quaternion.identity;
			_goCurrCharacter.SetActive(true);
			Animator component = _goCurrCharacter.GetComponent<Animator>();
			// Look part 5 is read as an item whose property2 sets the animator's weapon type.
			// Spear is used when no such item exists.
			WeaponType weaponType = WeaponType.spear;
			ItemInfo itemInfo = ItemTable.GetItemInfo(lookInfo.parts[5]);
			if (itemInfo != null)
			{
				weaponType = (WeaponType)(byte)itemInfo.property2;
			}
			MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(component, weaponType, mercenaryInfo.sex);
			_scEquipSetting = _goCurrCharacter.GetComponent<EquipSetting>();
			StartCoroutine(LoadCharacter(lookInfo, faceInfo, mercenaryInfo.sex));
			// Turns the model back toward the camera after any rotation left by mouse dragging.
			_scCameraView.tfCharParent.localRotation = Quaternion.Euler(0f, 180f, 0f);
			_goSelect.transform.parent = _havePortraitMercenary[iPosX].gameObject.transform;
			_goSelect.transform.localPosition = Vector3.zero;
			_goSelect.SetActive(true);
		}
	}

	/// <summary>
	/// Keeps the loading-wait panel open until every part, the hair and the face textures have been
	/// applied.
	/// </summary>
	private IEnumerator LoadCharacter(LookInfo lookInfo, FaceInfo faceInfo, byte sex)
	{
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT, null);
		yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(_scEquipSetting, lookInfo.parts, faceInfo.hairModel, faceInfo.hairTexture, faceInfo.faceTexture, sex));
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING_WAIT, false);
	}

	public void ClearPrefab()
	{
		// Parts are cleared before the object is destroyed. Both references are nulled, so a
		// second call does nothing.
		if (_scEquipSetting != null)
		{
			_scEquipSetting.PartsClear();
		}
		_scEquipSetting = null;
		if (_goCurrCharacter != null)
		{
			UnityEngine.Object.DestroyImmediate(_goCurrCharacter);
		}
		_goCurrCharacter = null;
	}

	public void UpdateHaveMercenaryList()
	{
		foreach (MysticTower.SMERCENARY item in MonoSingleton<GameManager>.Instance.OtherMercenarys)
		{
			GameObject gameObject = null;
			// Only unseen positions get a new portrait. Existing ones are refreshed in place, so
			// repeated calls never duplicate entries.
			if (!_havePortraitMercenary.ContainsKey(item.iPosx))
			{
				gameObject = (UnityEngine.Object.Instantiate(_goPortraitMercenary_big) as GameObject);
				UIPortrait_MercenaryInfo component = gameObject.GetComponent<UIPortrait_MercenaryInfo>();
				if (component != null)
				{
					component.SetMercenary(item.iPosx, true);
					_havePortraitMercenary.Add(item.iPosx, component);
					if (item.iDeckBit > 0)
					{
						component.SetSelect(true);
					}
					component.ShowNew(false);
				}
				gameObject.transform.parent = _uiGrid.transform;
				gameObject.transform.localScale = Vector3.one;
			}
			else
			{
				_havePortraitMercenary[item.iPosx].SetMercenary(item.iPosx, true);
				_havePortraitMercenary[item.iPosx].ShowNew(false);
				gameObject = _havePortraitMercenary[item.iPosx].gameObject;
			}
			// The name encodes the current sort key and direction, and Reposition then orders the
			// grid by these names.
			gameObject.name = Utility.GetName_forSorting(item, _bSortUp, _eSortType);
		}
		_uiGrid.Ascending = _bSortUp;
		_uiGrid.Reposition();
		UpdateSortUI();
		UpdateMercenaryCount();
	}

	/// <summary>
	/// Renames existing portraits for a new sort setting and repositions the grid. The count label
	/// is left alone.
	/// </summary>
	private void UpdateList()
	{
		foreach (MysticTower.SMERCENARY item in MonoSingleton<GameManager>.Instance.OtherMercenarys)
		{
			GameObject gameObject = _havePortraitMercenary[item.iPosx].gameObject;
			gameObject.name = Utility.GetName_forSorting(item, _bSortUp, _eSortType);
		}
		_uiGrid.Ascending = _bSortUp;
		_uiGrid.Reposition();
		UpdateSortUI();
	}

	private void UpdateSortUI()
	{
		Utility.UpdateSortUI(_uiLabelSortType, _uiLabelSortUpDown, _bSortUp, _eSortType);
	}

	/// <summary>
	/// Grade and rarity come from the table row, enchant and level from the owned mercenary, and
	/// job from the weapon type. eNone gives 0.
	/// </summary>
	private int GetValueBySort(eSortType_Merc type, MysticTower.SMERCENARY merc, MercenaryInfo info)
	{
		if (type == eSortType_Merc.eGrade)
		{
			return info.grade_current;
		}
		if (type == eSortType_Merc.eRarity)
		{
			return (int)info.rarity;
		}
		if (type == eSortType_Merc.eEnchant)
		{
			return merc.iUpCount;
		}
		if (type == eSortType_Merc.eLevel)
		{
			return merc.iLevel;
		}
		if (type == eSortType_Merc.eJob)
		{
			return (byte)info.weaponType;
		}
		return 0;
	}

	public void UpdateMercenaryCount()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// The cap shown is a fixed 100. For example, 12 mercenaries reads as the translated word
		// followed by "12 / 100".
		stringBuilder.AppendFormat("{0} {1} / 100", TextTranslation.GetText(T_ID.WORD_HAVE_MERCENARY), MonoSingleton<GameManager>.Instance.OtherMercenarys.Count);
		_uiLabelMercenaryCount.text = stringBuilder.ToString();
	}

	public void BtnTouchClose()
	{
		ClearPrefab();
		SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);
		// The other-user lobby panel returns its units to lobby idle and closes the loading panel
		// before this panel closes.
		MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_OTHER_USERINFO).GetComponent<UILobby_Other_Userinfo>().FinishLoading();
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_OTHER_USER_MERCENARY, true);
	}

	public void BtnClick_SortUpDown()
	{
		_bSortUp = !_bSortUp;
		PlayerPrefs.SetInt("Sort_Mercenary", _bSortUp ? 1 : 0);
		UpdateList();
	}

	public void BtnClick_SortType()
	{
		// Cycles through the enum values, and reaching eEnd wraps to eNone, so eEnd is never
		// stored.
		_eSortType += 1;
		if (_eSortType == eSortType_Merc.eEnd)
		{
			_eSortType = eSortType_Merc.eNone;
		}
		PlayerPrefs.SetInt("SortType_Mercenary", (int)_eSortType);
		UpdateList();
	}

	public void BtnTouch_SelectMercenary(GameObject go)
	{
		UIPortrait_MercenaryInfo component = go.GetComponent<UIPortrait_MercenaryInfo>();
		if (component == null)
		{
			return;
		}
		SetMercenary(component.MercPosX);
	}
}
