/*
 * Stages the lobby scene: a day or night backdrop, the player model on one stand, and each
 * assigned mercenary model on the others, each with a name plate and an idle animation. Awake
 * opens the view panel and finds the five stand transforms. Each OnEnable reopens the panels,
 * finds the name plate parents and places the units, and OnDisable closes the panels and hands the
 * player back to the unit manager. Touching a unit plays a random emotion through the animator
 * stored for its slot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UILobby_Character : MonoBehaviour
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
	private List<Texture2D> _texture2D = new List<Texture2D>();
	private List<Transform> _tfMercenaryList = new List<Transform>();
	// 걍 그리드 하나도 안나상황인 유저를 대비해서 5까지 만들어 둠. 실제로는 4개 이상 필요없음..
	private Animator[] _animArray = new Animator[5];
	private Transform[] _tfNameParent = new Transform[5];

	void Awake()
	{
		UIPanel view = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_VIEW, null);
        Transform trans = view.transform.FindChild("Character Root");

		// Child "4" is the player's stand; "0" to "3" are the mercenary stands, added in order so
		// that list position equals slot number.
		_tfPlayer = trans.FindChild("4");

		for (int i=0; i<4; ++i)
		{
			_tfMercenaryList.Add( trans.FindChild(i.ToString()) );
		}

		_texture2D.Add( MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", "lobby_character_0") );
		_texture2D.Add( MonoSingleton<ResourceManager>.Instance.GetResource_Texture2D("texture/", "lobby_character_1") );
	}

	void OnDestroy()
	{
        if (DestroyManager.UIManager)
        {
            MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_CHARACTER_NAME);

            MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_CHARACTER_VIEW);
        }
    }

	void OnEnable()
	{
		//get system time.
		int hour = DateTime.Now.Hour;
        
		//select background image.
		if (hour >= 6 && hour < 18)
		{
			_texture.mainTexture = _texture2D[0];
		}
		else
		{
			_texture.mainTexture = _texture2D[1];
		}

        UIViewport vp = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
        vp.topLeft = this._goViewTopLeft.transform;
        vp.bottomRight = this._goViewBottomRight.transform;

        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_VIEW, null);

		Transform parent = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_NAME, null).transform;
		if (parent != null)
		{
			for (int i=0; i<5; ++i)
			{
				// Name plate parents "0" to "4" line up with the stand slots, so a plate sits over
				// its own unit.
				_tfNameParent[i] = parent.FindChild(i.ToString());
			}
		}

		SetLobbyUnit();
    }

	void OnDisable()
	{
        if (DestroyManager.UIManager)
        {
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_NAME, true);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_VIEW, false);
        }

        // The player is returned only if it still sits on this screen's stand.
        if (DestroyManager.UnitManager && MonoSingleton<UnitManager>.Instance.Player.transform.parent == _tfPlayer)
        {
            MonoSingleton<UnitManager>.Instance.ReturnCharacter();
        }
    }

	private void SetLobbyUnit()
	{
		GameObject target = MonoSingleton<UnitManager>.Instance.Player;
		target.transform.parent = _tfPlayer;
		target.transform.localPosition = Vector3.zero;
		target.transform.localScale = Vector3.one;
		target.SetActive(true);

		// Gender 2 faces 170 degrees instead of 180; the mercenaries below follow the same rule by
		// sex.
		if (MonoSingleton<UserInfo>.Instance.CharInfo.iGender == 2)
		{
			target.transform.localRotation = Quaternion.Euler(0, 170, 0);
		}
		else
		{
			target.transform.localRotation = Quaternion.Euler(0, 180, 0);
		}

		SetPlayer(target);

		_animArray[4] = target.GetComponent<Animator>();
		_animArray[4].SetBool("LobbyIdle", true);
		_animArray[4].Play("Lobby Idle", 0, 0.0f);

		int i = GameSetting.MAX_USE_MERC_COUNT;
		for (int j=0; j<i; ++j)
		{
			//get merc key
			byte mercKey = MonoSingleton<UserInfo>.Instance.UseMercenaryKey[j];
			// Key 255 marks an empty use slot. Slots with no owned record or no loaded model are
			// skipped as well, so nothing is placed on that stand.
			if (mercKey == 255)
				continue;

			//get merc info
			MysticTower.SMERCENARY merc;
			if (!MonoSingleton<UserInfo>.Instance.HaveMercenary.TryGetValue(mercKey, out merc))
				continue;

			if (!MonoSingleton<UnitManager>.Instance.MercenaryDic.ContainsKey(mercKey))
				continue;

			GameObject target2 = MonoSingleton<UnitManager>.Instance.MercenaryDic[mercKey];
			target2.transform.parent = _tfMercenaryList[j];
			target2.transform.localPosition = Vector3.zero;
			target2.transform.localScale = Vector3.one;

			MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(merc.iMercIndex);

			MercNameInfo mercNameInfo = tb_text_merc.GetMercName(merc.iMercIndex);

			if (mercInfo.sex == 2)
			{
				target2.transform.localRotation = Quaternion.Euler(0, 170, 0);
			}
			else
			{
				target2.transform.localRotation = Quaternion.Euler(0, 180, 0);
			} 

			// Small star sprite name built from the grade; grade 3 gives img_star_s_03.
			string rank = "img_star_s_" + string.Format("{0:00}", mercInfo.grade_current);

			target2.SetActive(true);

			SetUserInfo(target2, mercNameInfo.name, rank, merc.iLevel.ToString(), merc.iUpCount.ToString(), j);

			_animArray[j] = target2.GetComponent<Animator>();
			_animArray[j].SetBool("LobbyIdle", true);
			_animArray[j].Play("Lobby Idle", 0, 0.0f);
		}
	}

	private void SetPlayer(GameObject target)
	{
		// The player's plate goes under name parent 4, matching the player's stand.
		GameObject text = NGUITools.AddChild(_tfNameParent[4].gameObject, _goLobbyName);
		UILobbyName lobbyName = text.GetComponent<UILobbyName>();
		lobbyName.SetPlayer(MonoSingleton<UserInfo>.Instance.CharInfo.sName, MonoSingleton<UserInfo>.Instance.CharInfo.iLevel.ToString());

		//우리는 텍스쳐 라이트맵을 먹이기 때문에.. 소도 무기타입을 떄려줘야함ㅡㅡㅋ
		MonoSingleton<EquipManager>.Instance.SetWeaponToBack(target);
	}

	private void SetUserInfo(GameObject target, string name, string rank, string level, string _enchant, int arrNum)
	{
		// Mercenary plates go under the name parent with the same slot number as their stand.
		GameObject text = NGUITools.AddChild(_tfNameParent[arrNum].gameObject, _goLobbyName);
		UILobbyName lobbyName = text.GetComponent<UILobbyName>();

		lobbyName.SetMercenary(name, rank, level, _enchant);

		//우리는 텍스쳐 라이트맵을 먹이기 때문에.. 소도 무기타입을 떄려줘야함ㅡㅡㅋ
		MonoSingleton<EquipManager>.Instance.SetWeaponToBack(target);
	}

    public void OnClickTouch(GameObject go)
    {
		StartCoroutine(EmotionWorking(go));
    }

	private IEnumerator EmotionWorking(GameObject go)
	{
		// The touched object's name is its slot number, the same index used in _animArray.
		int arrNum = int.Parse(go.name);

		Animator anim = _animArray[arrNum];
		if (anim != null)
		{
			// With int bounds, Range excludes the upper bound, so this gives 1 to 6. The value 6
			// is then remapped to 7, which leaves 1 to 5 or 7.
			int rand = UnityEngine.Random.Range(1, MAX_EMOTION_COUNT);
			if(rand == 6)
			{
				rand = 7;
			}
			anim.SetInteger("EmotionNum", rand);
			yield return null;

			//보내면 6이 뜸..ㅎ 오잉 왜지.. 이유는 모르겠는데 그냥 한프레임 넘겨준다..
			//쨋튼 여기서 그게 해결될줄은 몰랐다..fix...
			anim.SetInteger("CurrEmotionNum", rand);
		}
	}
	
}
