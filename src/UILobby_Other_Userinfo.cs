/*
 * Builds the lobby scene for another player: that player's character and up to four mercenaries,
 * each with a name tag and lobby-idle animation. SetOtherUser and SetOtherMercenary each start a
 * coroutine that loads equipment before placing the unit. nLoadingCount tracks how many of these
 * are still running, so LoadingEnd can close the loading panel once all finish. Array slots 0–3
 * hold mercenaries and slot 4 holds the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILobby_Other_Userinfo : MonoBehaviour
{
	private const int MAX_EMOTION_COUNT = 7;

	[SerializeField]
	private GameObject _goViewTopLeft;

	[SerializeField]
	private GameObject _goViewBottomRight;

	[SerializeField]
	private GameObject _goLobbyName;

	[SerializeField]
	private UITexture _texture;

	private Transform _tfPlayer;

	/// <summary>
	/// Counts unit coroutines that have started but not finished. It is incremented before each one
	/// starts and decremented at its end.
	/// </summary>
	private int nLoadingCount;

	private List<Texture2D> _texture2D = new List<Texture2D>();

	private List<Transform> _tfMercenaryList = new List<Transform>();

	private Animator[] _animArray = new Animator[5];

	private EquipSetting[] _equipSetting = new EquipSetting[5];

	private Transform[] _tfNameParent = new Transform[5];

	private void Awake()
	{
		UIPanel uIPanel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_OTHER_USERINFO_VIEW, null);
		// Anchors are found by child name: "4" holds the player and "0" to "3" the mercenaries, so
		// iUsePos must be 0–3.
		Transform transform = uIPanel.transform.FindChild("Character Root");
		_tfPlayer = transform.FindChild("4");
		for (int i = 0; i < 4; i++)
		{
			_tfMercenaryList.Add(transform.FindChild(i.ToString()));
		}
		// Index 0 is shown from 6:00 to 17:59 and index 1 at all other hours, as chosen in
		// OnEnable.
		_texture2D.Add(MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", "lobby_character_0"));
		_texture2D.Add(MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", "lobby_character_1"));
	}

	private void OnDestroy()
	{
		// Both panels are destroyed only while DestroyManager.UIManager is true.
		if (DestroyManager.UIManager)
		{
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_OTHER_USERINFO_NAME);
			MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_OTHER_USERINFO_VIEW);
		}
	}

	private void OnEnable()
	{
		int hour = DateTime.Now.Hour;
		// For example, 12:00 shows the first background, while 18:30 or 05:00 shows the second.
		if (hour >= 6 && hour < 18)
		{
			_texture.mainTexture = _texture2D[0];
		}
		else
		{
			_texture.mainTexture = _texture2D[1];
		}
		UIViewport component = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
		component.topLeft = _goViewTopLeft.transform;
		component.bottomRight = _goViewBottomRight.transform;
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_OTHER_USERINFO_VIEW, null);
		Transform transform = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_OTHER_USERINFO_NAME, null).transform;
		if (transform != null)
		{
			for (int i = 0; i < 5; i++)
			{
				// Name tag anchors are looked up by child names "0" to "4", the same slot
				// numbering as the unit arrays.
				_tfNameParent[i] = transform.FindChild(i.ToString());
			}
		}
		// Closes the loading panel one second after enabling.
		StartCoroutine(SetDisableLoading());
	}

	private void OnDisable()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_OTHER_USERINFO_NAME, false);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_OTHER_USERINFO_VIEW, false);
	}

	public void SetOtherUser(MysticTower.SOTHERUSERINFO info)
	{
		// Counted before the coroutine starts, so a LoadingEnd begun right after still waits for
		// this unit.
		nLoadingCount++;
		StartCoroutine(CreatePlayerObject_Coroutine(info));
	}

	private IEnumerator CreatePlayerObject_Coroutine(MysticTower.SOTHERUSERINFO info)
	{
		GameObject _goPlayer;
		if (info.iGender == 1)
		{
			_goPlayer = (UnityEngine.Object.Instantiate(MonoSingleton<UnitManager>.Instance.goMale) as GameObject);
		}
		else
		{
			_goPlayer = (UnityEngine.Object.Instantiate(MonoSingleton<UnitManager>.Instance.goFemale) as GameObject);
		}
		_goPlayer.SetActive(true);
		// Six equipment slots, and empty ones stay 0. Slot 5 is later read as the weapon item for
		// the animator controller.
		int[] par = new int[6];
		for (int i = 0; i < 6; i++)
		{
			if (info.sEquip[i] != null)
			{
				par[i] = info.sEquip[i].iItemIndex;
			}
		}
		EquipSetting set = _goPlayer.GetComponent<EquipSetting>();
		// The model is named and placed only after all parts have loaded.
		yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(set, par, info.iHairType, info.iHairColor, info.iFaceType, info.iGender));
		_goPlayer.name = "Player";
		_goPlayer.transform.parent = _tfPlayer;
		_goPlayer.transform.localPosition = Vector3.zero;
		_goPlayer.transform.localScale = Vector3.one;
		_goPlayer.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		// Gender 2 faces 170 degrees instead of 180.
		if (info.iGender == 2)
		{
			_goPlayer.transform.localRotation = Quaternion.Euler(0f, 170f, 0f);
		}
		ItemInfo weaponInfo = ItemTable.GetItemInfo(par[5]);
		Animator anim = _goPlayer.GetComponent<Animator>();
		MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(anim, (WeaponType)(byte)weaponInfo.property2, info.iGender);
		_animArray[4] = anim;
		_animArray[4].SetBool("LobbyIdle", true);
		_animArray[4].Play("Lobby Idle", 0, 0f);
		_equipSetting[4] = set;
		SetPlayer(_goPlayer);
		// Reached only after the unit is fully set up.
		nLoadingCount--;
	}

	public void SetOtherMercenary(MysticTower.SMERCENARY Mercenary, byte iUsePos)
	{
		nLoadingCount++;
		StartCoroutine(CreateMercenaryUnit_Coroutine(Mercenary, iUsePos));
	}

	private IEnumerator CreateMercenaryUnit_Coroutine(MysticTower.SMERCENARY mercData, byte iUsePos)
	{
		MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(mercData.iMercIndex);
		MercNameInfo nameInfo = tb_text_merc.GetMercName(mercData.iMercIndex);
		if (mercenaryInfo != null && nameInfo != null)
		{
			LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercenaryInfo.lookIndex);
			FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
			UnitConditionInfo mercConditionInfo = MonoSingleton<TableManager>.Instance.GetMercConditionInfo(mercData.iMercIndex);
			if (lookInfo != null && faceInfo != null && mercConditionInfo != null)
			{
				GameObject mercenary = null;
				if (mercenaryInfo.sex == 1)
				{
					mercenary = (UnityEngine.Object.Instantiate(MonoSingleton<UnitManager>.Instance.goMale) as GameObject);
				}
				else
				{
					mercenary = (UnityEngine.Object.Instantiate(MonoSingleton<UnitManager>.Instance.goFemale) as GameObject);
				}
				mercenary.SetActive(true);
				EquipSetting set = mercenary.GetComponent<EquipSetting>();
				yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(set, lookInfo.parts, faceInfo.hairModel, faceInfo.hairTexture, faceInfo.faceTexture, mercenaryInfo.sex));
				mercenary.name = string.Format("Merc_{0}", mercenaryInfo.groupLimitOff);
				mercenary.transform.parent = _tfMercenaryList[iUsePos];
				mercenary.transform.localPosition = Vector3.zero;
				mercenary.transform.localScale = Vector3.one;
				if (mercenaryInfo.sex == 2)
				{
					mercenary.transform.localRotation = Quaternion.Euler(0f, 170f, 0f);
				}
				else
				{
					mercenary.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
				}
				ItemInfo weaponInfo = ItemTable.GetItemInfo(lookInfo.parts[5]);
				Animator anim = mercenary.GetComponent<Animator>();
				MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(anim, (WeaponType)(byte)weaponInfo.property2, mercenaryInfo.sex);
				// Battle is cleared so the unit starts in lobby idle.
				anim.SetBool("Battle", false);
				anim.SetBool("LobbyIdle", true);
				anim.Play("Lobby Idle", 0, 0f);
				_animArray[iUsePos] = anim;
				_equipSetting[iUsePos] = set;
				// Small star sprite with a two-digit grade: grade 5 gives "img_star_s_05".
				string rank = string.Format("img_star_s_{0:00}", mercenaryInfo.grade_current);
				SetUserInfo(mercenary, nameInfo.name, rank, mercData.iLevel.ToString(), mercData.iUpCount.ToString(), iUsePos);
				nLoadingCount--;
			}
		}
	}

	private void SetPlayer(GameObject target)
	{
		// Adds a name tag from the lobby-name prefab under anchor 4 with the other user's name and
		// level, then calls SetWeaponToBack on the model.
		GameObject gameObject = NGUITools.AddChild(_tfNameParent[4].gameObject, _goLobbyName);
		UILobbyName component = gameObject.GetComponent<UILobbyName>();
		component.SetPlayer(MonoSingleton<GameManager>.Instance.OtherUserInfo.szName, MonoSingleton<GameManager>.Instance.OtherUserInfo.iLevel.ToString());
		MonoSingleton<EquipManager>.Instance.SetWeaponToBack(target);
	}

	private void SetUserInfo(GameObject target, string name, string rank, string level, string _enchant, int arrNum)
	{
		// Does the same as SetPlayer under the mercenary's slot anchor, with name, star sprite,
		// level and enchant.
		GameObject gameObject = NGUITools.AddChild(_tfNameParent[arrNum].gameObject, _goLobbyName);
		UILobbyName component = gameObject.GetComponent<UILobbyName>();
		component.SetMercenary(name, rank, level, _enchant);
		MonoSingleton<EquipManager>.Instance.SetWeaponToBack(target);
	}

	public void StartLoadingEnd()
	{
		StartCoroutine(LoadingEnd());
	}

	private IEnumerator LoadingEnd()
	{
		// Polls once per frame until every started unit coroutine has finished.
		while (nLoadingCount != 0)
		{
			yield return null;
		}
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING, false);
	}

	public void FinishLoading()
	{
		// Each slot holding an animator is reset to lobby idle. Empty slots are skipped.
		for (int i = 0; i < _animArray.Length; i++)
		{
			if (_animArray[i] != null)
			{
				_animArray[i].SetBool("Battle", false);
				_animArray[i].SetBool("LobbyIdle", true);
				_animArray[i].Play("Lobby Idle", 0, 0f);
			}
		}
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING, false);
	}

	private IEnumerator SetDisableLoading()
	{
		yield return new WaitForSeconds(1f);
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING, false);
	}

	public void OnClickTouch(GameObject go)
	{
		StartCoroutine(EmotionWorking(go));
	}

	private IEnumerator EmotionWorking(GameObject go)
	{
		// The touched object's name is its slot number, so "4" targets the player.
		int arrNum = int.Parse(go.name);
		Animator anim = _animArray[arrNum];
		if (anim != null)
		{
			// Range(1, 7) returns 1 to 6, and 6 is remapped to 7, so the emotion is 1–5 or 7.
			int rand = UnityEngine.Random.Range(1, 7);
			if (rand == 6)
			{
				rand = 7;
			}
			anim.SetInteger("EmotionNum", rand);
			// CurrEmotionNum is set one frame after EmotionNum.
			yield return null;
			anim.SetInteger("CurrEmotionNum", rand);
		}
	}
}
