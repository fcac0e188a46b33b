//-----------------------------------------------------------------------------------------
// File : UnitManager.cs
// Desc : 캐릭터 생성 및 관리 클래스
//-----------------------------------------------------------------------------------------
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MysticTower;
/// <summary>
/// Builds and places the battle units: clones of the male or female template, dressed through
/// EquipManager, for the player, the companion, the mercenaries and the PvP rival, plus monsters
/// built from the tables. InitBattleUnit is the entry point. CreateUnit builds the objects, then
/// the Set*Unit methods add UnitState, pick start tiles from formation tables and register each
/// unit with BattleManager. ReturnCharacter moves the player and the current deck's mercenaries
/// back under the idle parent.
/// </summary>
public class UnitManager : MonoSingleton<UnitManager>
{
    /// <summary>
    /// Root object created in Awake. Idle units are parented under it, and the Set*Unit methods
    /// move them to BattleScene's UnitParent for a battle.
    /// </summary>
    GameObject _goUnitParent;                                                   // 게임 오브젝트를 붙일 부모

    /// <summary>
    /// Source object for clones whose gender value is 1. Any other gender value clones goFemale.
    /// Both are loaded in Awake only when not already assigned.
    /// </summary>
    public GameObject goMale;                                                   // 남자 캐릭터
    public GameObject goFemale;                                                 // 여자 캐릭터

    /// <summary>
    /// Copied as it is by SetTeamIn for a mercenary that joins the team. Unlike the other builders,
    /// no equipment, hair or face is applied to the copy.
    /// </summary>
    public GameObject saveCharacter;                                            // 용사님 저장의 방 캐릭터(특수처리으로 인하여)

    /// <summary>
    /// Kept between calls. CreateUnit builds Player only while this is null, whereas Friend is
    /// destroyed and rebuilt each time it is loaded.
    /// </summary>
    public GameObject Player;                                                   // 메인케릭터 (복사본)
    public GameObject Friend;                                                   // 동료케릭터 (복사본)
    public GameObject OtherPlayer;                                              // 다른 사람의 케릭터
    /// <summary>
    /// When non-null, CreateUnit builds Friend from this data, and SetFriendUnit turns it into
    /// BattleManager.friendUnit.
    /// </summary>
    public SFRIEND selectFriend;                                                // 선택된 동료 정보 (PVP, 다른사람 등등은 이 데이터로 캐릭터 및 정보를 붙인다)
    /// <summary>
    /// Rival mercenary objects keyed by their iPosx. They are filled while loading a PvP or friend
    /// battle and read by SetOtherMercenaryUnit.
    /// </summary>
    public Dictionary<byte, GameObject> OtherMercDic = new Dictionary<byte, GameObject>();

    /// <summary>
    /// Number of load coroutines that have finished. Each coroutine started by CreateUnit adds one
    /// at its end. CreateUnit waits until this equals the number it started, then resets it to 0.
    /// </summary>
    int _nUnitLoadCount;

    /// <summary>
    /// Resolves TempStorage.DeckIndex on every access, so code that reads it after a yield gets the
    /// deck that is current at that moment. Decks 1 to 3 map to their own dictionary, and any other
    /// value, such as 0 or 4, falls back to MercenaryDic1.
    /// </summary>
    public Dictionary<byte, GameObject> MercenaryDic
    {
        get
        {
            if (TempStorage.Instance.DeckIndex == 1)
                return MercenaryDic1;
            if (TempStorage.Instance.DeckIndex == 2)
                return MercenaryDic2;
            if (TempStorage.Instance.DeckIndex == 3)
                return MercenaryDic3;
            return MercenaryDic1;
        }
    }
    /// <summary>
    /// One dictionary per deck, each mapping a mercenary's iPosx to its built object.
    /// </summary>
    public Dictionary<byte, GameObject> MercenaryDic1 = new Dictionary<byte, GameObject>();
    public Dictionary<byte, GameObject> MercenaryDic2 = new Dictionary<byte, GameObject>();
    public Dictionary<byte, GameObject> MercenaryDic3 = new Dictionary<byte, GameObject>();
    /// <summary>
    /// Uses the same deck mapping as MercenaryDic, but with an explicit deck number.
    /// CreateMercenaryUnit_Coroutine uses it so that its target deck is fixed when it starts, not
    /// when it finishes.
    /// </summary>
    public Dictionary<byte, GameObject> GetMercenaryDic(int deck)
    {
        if (deck == 1)
            return MercenaryDic1;
        if (deck == 2)
            return MercenaryDic2;
        if (deck == 3)
            return MercenaryDic3;
        return MercenaryDic1;
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 초기화
    //-----------------------------------------------------------------------------------------
    void Awake()
    {
        // When GameManager has a ManagerBase, this manager is parented under it. Otherwise it
        // stays where it is.
        if (GameManager.Instance.ManagerBase != null)
        {
            transform.parent = GameManager.Instance.ManagerBase.transform;
        }

        // The identity values are set while the new object is still at the scene root. Assigning
        // transform.parent afterwards keeps its world pose, so its local values then depend on
        // this manager's transform.
        if (_goUnitParent == null)
        {
            _goUnitParent = new GameObject("Unit Parent");
            _goUnitParent.transform.localPosition = Vector3.zero;
            _goUnitParent.transform.localRotation = Quaternion.identity;
            _goUnitParent.transform.localScale = Vector3.one;
            _goUnitParent.transform.parent = transform;
        }

        // Templates are loaded from character/prefab/ under the unit parent and reset to an
        // identity local transform. They stay there as clone sources for every character built
        // below.
        if (goMale == null)
        {
            goMale = ResourceManager.Instance.GetResource_GameObject("character/prefab/", "male", _goUnitParent);
            goMale.transform.localPosition = Vector3.zero;
            goMale.transform.localRotation = Quaternion.identity;
            goMale.transform.localScale = Vector3.one;
        }

        if (goFemale == null)
        {
            goFemale = ResourceManager.Instance.GetResource_GameObject("character/prefab/", "female", _goUnitParent);
            goFemale.transform.localPosition = Vector3.zero;
            goFemale.transform.localRotation = Quaternion.identity;
            goFemale.transform.localScale = Vector3.one;
        }
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 캐릭터 생성 (다른 씬에서 사용)
    //-----------------------------------------------------------------------------------------
    public IEnumerator CreateUnit()
    {
        // Counts each load coroutine started below. Every one of them increments _nUnitLoadCount
        // when it finishes, and the wait at the end compares the two numbers.
        int nMaxCount = 0;
        // The templates are activated so that each Instantiate copy starts active, because
        // Instantiate copies the active state. They are hidden again once loading ends.
        goMale.SetActive(true);
        goFemale.SetActive(true);

        if (Player == null)
        {
            nMaxCount++;
            StartCoroutine(CreatePlayerObject_Coroutine());
        }

        if (selectFriend != null)
        {
            nMaxCount++;
            StartCoroutine(CreateFriendUnit_Coroutine());
        }
        
        // A help mercenary is also built into the Friend field, in the same way as a selected
        // friend.
        if (TempStorage.Instance.IsHelpMerc)
        {
            nMaxCount++;
            StartCoroutine(CreateHelpMercUnit_Coroutine());
        }

        SMERCENARY mercData;
        // Builds only the deck keys that the current deck's dictionary lacks and that
        // HaveMercenary holds. For example, keys {3, 7, 255}, where 3 is already built, 7 is owned
        // and 255 is not owned, start one coroutine, for 7.
        for (int i = 0; i < UserInfo.Instance.UseMercenaryKey.Length; i++)
        {
            byte mercKey = UserInfo.Instance.UseMercenaryKey[i];
            if(!MercenaryDic.ContainsKey(mercKey)
                && UserInfo.Instance.HaveMercenary.TryGetValue(mercKey, out mercData))
            {
                nMaxCount++;
                // The deck index is captured now, so the object lands in this deck's dictionary
                // even if DeckIndex changes while its equipment loads.
                StartCoroutine(CreateMercenaryUnit_Coroutine(mercData, true, TempStorage.Instance.DeckIndex));
            }
        }

        // The rival player and the rival's mercenaries are built only for PvP and friend battles.
        if (TempStorage.Instance.StageType == eStageType.ePvP 
            || TempStorage.Instance.StageType == eStageType.eFriendBattle)
        {
            nMaxCount++;
            StartCoroutine(CreateOtherPlayerUnit_Coroutine());

            // Reads the rival's four mercenary slots. It skips empty slots (iMercIndex 0 or less,
            // or iPosx 255) and slots whose iPosx is already in OtherMercDic.
            for (int i = 0; i < 4; i++)
            {
                SMERCENARY mercInfo = BattleManager.Instance.RivalInfo.sMercenary[i];
                if (mercInfo.iMercIndex > 0 && mercInfo.iPosx != 255)
                {
                    if (!OtherMercDic.ContainsKey(mercInfo.iPosx))
                    {
                        nMaxCount++;
                        StartCoroutine(CreateMercenaryUnit_Coroutine(mercInfo, false));
                    }
                }
            }
        }

        // Polls once per frame. Example: with no Player yet, a selected friend and two mercenaries
        // not yet built, nMaxCount is 4, and the wait ends on the frame after the fourth coroutine
        // increments the counter.
        while (_nUnitLoadCount != nMaxCount)
            yield return null;
        // Reset so that the next CreateUnit starts counting from zero.
        _nUnitLoadCount = 0;

        goMale.SetActive(false);
        goFemale.SetActive(false);
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 메인 캐릭터 생성
    //-----------------------------------------------------------------------------------------
    IEnumerator CreatePlayerObject_Coroutine()
    {
        // 캐릭터 성별 체크
        if (UserInfo.Instance.CharInfo.iGender == 1)
            Player = Instantiate(goMale) as GameObject;
        else
            Player = Instantiate(goFemale) as GameObject;

        // Copies the six equipment slots from CharUseItem. A null slot stays 0. Index 5 is read
        // below as the weapon.
        int[] parts = new int[6];
        for (int i = 0; i < 6; i++)
        {
            if (UserInfo.Instance.CharUseItem[i] != null)
                parts[i] = UserInfo.Instance.CharUseItem[i].iItemIndex;
        }

        // The ShowCap preference defaults to 1. When it is stored as 0, slot 0 is sent to
        // EquipManager as 0 instead of the worn item.
        if (PlayerPrefs.GetInt("ShowCap", 1) == 0)
            parts[0] = 0;

        EquipSetting equipSetting = Player.GetComponent<EquipSetting>();
        // Waits for EquipManager to apply parts, hair type, hair color, face and gender to the
        // clone before it is named and parented.
        yield return StartCoroutine(EquipManager.Instance.ChangeAllParts_Coroutine(equipSetting,
                                            parts,
                                            UserInfo.Instance.CharInfo.iHairType,
                                            UserInfo.Instance.CharInfo.iHairColor,
                                            UserInfo.Instance.CharInfo.iFaceType,
                                            UserInfo.Instance.CharInfo.iGender));
        Player.name = "Player";
        Player.transform.parent = _goUnitParent.transform;

        // 액션 컨트롤러 참조 설정
        ItemInfo weaponInfo = ItemTable.GetItemInfo(parts[5]);
        // The animator controller is chosen from the weapon item's property2, taken as a
        // WeaponType, together with the gender.
        Animator anim = Player.GetComponent<Animator>();
        ResourceManager.Instance.GetResourceCaching_Controller(anim, (WeaponType)weaponInfo.property2, UserInfo.Instance.CharInfo.iGender);
        // Tells CreateUnit's wait loop that the player is done.
        _nUnitLoadCount++;
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 동료 케릭터 생성
    //-----------------------------------------------------------------------------------------
    IEnumerator CreateFriendUnit_Coroutine()
    {
        // Any existing Friend is destroyed immediately, so it is gone before the replacement is
        // assigned in the same frame.
        if (Friend != null)
        {
            DestroyImmediate(Friend);
            Friend = null;
        }

        // Gender 1 clones the male template, and anything else clones the female template.
        if (selectFriend.iGender == 1)
            Friend = Instantiate(goMale) as GameObject;
        else
            Friend = Instantiate(goFemale) as GameObject;


        // 무기가 없을 경우는 기본 무기를 세팅 (선물받은 동료가 무기가 없을 수 있다)
        if (selectFriend.sEquip[5] == 0)
            selectFriend.sEquip[5] = GameSetting.DefaultWeapon[selectFriend.iClass - 1];
     
        // sEquip is passed directly. A default weapon written into selectFriend above, for example
        // DefaultWeapon[0] for iClass 1, therefore stays in selectFriend, and SetFriendUnit reads
        // it again.
        EquipSetting equipSetting = Friend.GetComponent<EquipSetting>();
        yield return StartCoroutine(EquipManager.Instance.ChangeAllParts_Coroutine(equipSetting,
                                                                    selectFriend.sEquip,
                                                                    selectFriend.iHairType,
                                                                    selectFriend.iHairColor,
                                                                    selectFriend.iFaceType,
                                                                    selectFriend.iGender));
        Friend.name = "Friend";
        Friend.transform.parent = _goUnitParent.transform;

        // 액션 컨트롤러 참조 설정
        ItemInfo weaponInfo = ItemTable.GetItemInfo(selectFriend.sEquip[5]);
        Animator anim = Friend.GetComponent<Animator>();
        ResourceManager.Instance.GetResourceCaching_Controller(anim, (WeaponType)weaponInfo.property2, selectFriend.iGender);
        // Friend is left inactive after loading. SetFriendUnit or SetHelpMercUnit later moves it
        // to the battle parent.
        Friend.gameObject.SetActive(false);
        _nUnitLoadCount++;
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 도움용 용병
    //-----------------------------------------------------------------------------------------
    IEnumerator CreateHelpMercUnit_Coroutine()
    {
        // The help mercenary shares the Friend field with the selected friend, so any existing
        // Friend is replaced in the same way.
        if (Friend != null)
        {
            DestroyImmediate(Friend);
            Friend = null;
        }

        // The appearance comes from the tables: the look entry gives the parts, and the face entry
        // gives the hair model, hair texture and face texture. If the mercenary, look or face
        // entry is missing, no object is built and Friend stays null.
        MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(UserInfo.Instance.HelpMercIndex);
        if (mercenaryInfo != null)
        {
            LookInfo tempLookInfo = TableManager.Instance.GetLookInfo(mercenaryInfo.lookIndex);
            FaceInfo tempFaceInfo = TableManager.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
            if (tempLookInfo != null && tempFaceInfo != null)
            {
                if (mercenaryInfo.sex == 1)
                    Friend = Instantiate(goMale) as GameObject;
                else
                    Friend = Instantiate(goFemale) as GameObject;

                EquipSetting tempEquipSetting = Friend.GetComponent<EquipSetting>();
                yield return StartCoroutine(EquipManager.Instance.ChangeAllParts_Coroutine(tempEquipSetting,
                                                                            tempLookInfo.parts,
                                                                            tempFaceInfo.hairModel,
                                                                            tempFaceInfo.hairTexture,
                                                                            tempFaceInfo.faceTexture,
                                                                            mercenaryInfo.sex));

                Friend.name = "Friend";
                Friend.transform.parent = _goUnitParent.transform;

                // 액션 컨트롤러 참조 설정
                ItemInfo weaponInfo = ItemTable.GetItemInfo(tempLookInfo.parts[5]);
                Animator anim = Friend.GetComponent<Animator>();
                ResourceManager.Instance.GetResourceCaching_Controller(anim, (WeaponType)weaponInfo.property2, mercenaryInfo.sex);
                Friend.gameObject.SetActive(false);
            }
        }
        // Incremented outside the lookup checks, so CreateUnit's wait still ends when a lookup
        // fails.
        _nUnitLoadCount++;
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 쉐이더 테스트
    //-----------------------------------------------------------------------------------------
    void SetShader(GameObject obj)
    {
        if (obj == null)
            return;

       // Switches obj to the outline shader and forces its _Color to white. SetShader_Return puts
       // Mobile/VertexLit back on the same object.
       ShaderUtility.SetShader(obj, "RenbeVia/VertexLit_OutLine");
       ShaderUtility.SetShaderPropertyColor(obj, "_Color", Color.white);
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 쉐이더 돌려놓기
    //-----------------------------------------------------------------------------------------
    void SetShader_Return(GameObject obj)
    {
        if (obj == null)
            return;

        ShaderUtility.SetShader(obj, "Mobile/VertexLit");
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 착용용병 갱신 (PVP에 나간 동안 새로운 용병이 추가되었다)
    //-----------------------------------------------------------------------------------------
    public void UpdateMerc()
    {
        // Builds deck members that the current deck's dictionary lacks, through
        // CreateMercenaryUnit_Coroutine2. That coroutine does not touch _nUnitLoadCount, so this
        // can run outside CreateUnit without changing its wait. New objects appear only after
        // EquipManager finishes, not when this returns.
        for (int i = 0; i < UserInfo.Instance.UseMercenaryKey.Length; i++)
        {
            byte mercKey = UserInfo.Instance.UseMercenaryKey[i];
            if (!MercenaryDic.ContainsKey(mercKey))
            {
                SMERCENARY mercData;
                // Keys missing from HaveMercenary are skipped, so empty slots build nothing.
                if (!UserInfo.Instance.HaveMercenary.TryGetValue(mercKey, out mercData))
                    continue;

                StartCoroutine(CreateMercenaryUnit_Coroutine2(UserInfo.Instance.HaveMercenary[mercKey], true));
            }
        }
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 지정된 용병 생성, 갱신 되는상황에서 필요
    //-----------------------------------------------------------------------------------------
    IEnumerator CreateMercenaryUnit_Coroutine2(SMERCENARY mercData, bool isAllience)
    {
        // Builds a mercenary the same way as CreateMercenaryUnit_Coroutine, but with no load
        // counter. Its ally target is MercenaryDic, which is read after the equipment yield, so
        // the dictionary follows whatever DeckIndex is at completion.
        MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(mercData.iMercIndex);
        if (mercenaryInfo != null)
        {
            LookInfo tempLookInfo = TableManager.Instance.GetLookInfo(mercenaryInfo.lookIndex);
            FaceInfo tempFaceInfo = TableManager.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
            if (tempLookInfo != null && tempFaceInfo != null)
            {
                GameObject mercenary = null;
                if (mercenaryInfo.sex == 1)
                     mercenary = Instantiate(goMale) as GameObject;
                else
                    mercenary = Instantiate(goFemale) as GameObject; 

                EquipSetting tempEquipSetting = mercenary.GetComponent<EquipSetting>();
                yield return StartCoroutine(EquipManager.Instance.ChangeAllParts_Coroutine(tempEquipSetting,
                                                                            tempLookInfo.parts, 
                                                                            tempFaceInfo.hairModel, 
                                                                            tempFaceInfo.hairTexture,
                                                                            tempFaceInfo.faceTexture, 
                                                                            mercenaryInfo.sex));

                // The name carries the table index. For example, iMercIndex 12 gives Merc_12 for
                // an ally and OtherMerc_12 for a rival.
                if (isAllience)
                    mercenary.name = string.Format("Merc_{0}", mercData.iMercIndex.ToString());
                else
                    mercenary.name = string.Format("OtherMerc_{0}", mercData.iMercIndex.ToString());

                mercenary.transform.parent = _goUnitParent.transform;

                // 액션 컨트롤러 참조 설정
                ItemInfo weaponInfo = ItemTable.GetItemInfo(tempLookInfo.parts[5]);
                Animator anim = mercenary.GetComponent<Animator>();
                ResourceManager.Instance.GetResourceCaching_Controller(anim, (WeaponType)weaponInfo.property2, mercenaryInfo.sex);
                // Dictionary.Add throws if iPosx is already a key in the chosen dictionary.
                if (isAllience)
                    MercenaryDic.Add(mercData.iPosx, mercenary);
                else
                    OtherMercDic.Add(mercData.iPosx, mercenary);
            }
        }
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 지정된 용병 생성
    //-----------------------------------------------------------------------------------------
    IEnumerator CreateMercenaryUnit_Coroutine(SMERCENARY mercData, bool isAllience, byte deckIndex = 1)
    {
        // Builds one ally or rival mercenary from the tables and counts it toward CreateUnit's
        // wait. deckIndex defaults to 1 and only matters for allies. Rival calls leave it at the
        // default, because they go to OtherMercDic.
        MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(mercData.iMercIndex);
        if (mercenaryInfo != null)
        {
            LookInfo tempLookInfo = TableManager.Instance.GetLookInfo(mercenaryInfo.lookIndex);
            FaceInfo tempFaceInfo = TableManager.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
            if (tempLookInfo != null && tempFaceInfo != null)
            {
                GameObject mercenary = null;
                if (mercenaryInfo.sex == 1)
                    mercenary = Instantiate(goMale) as GameObject;
                else
                    mercenary = Instantiate(goFemale) as GameObject;

                EquipSetting tempEquipSetting = mercenary.GetComponent<EquipSetting>();
                yield return StartCoroutine(EquipManager.Instance.ChangeAllParts_Coroutine(tempEquipSetting,
                                                                            tempLookInfo.parts,
                                                                            tempFaceInfo.hairModel,
                                                                            tempFaceInfo.hairTexture,
                                                                            tempFaceInfo.faceTexture,
                                                                            mercenaryInfo.sex));

                if(isAllience)
                    mercenary.name = string.Format("Merc_{0}", mercData.iMercIndex.ToString());
                else
                    mercenary.name = string.Format("OtherMerc_{0}", mercData.iMercIndex.ToString());

                mercenary.transform.parent = _goUnitParent.transform;

                // 액션 컨트롤러 참조 설정
                ItemInfo weaponInfo = ItemTable.GetItemInfo(tempLookInfo.parts[5]);
                Animator anim = mercenary.GetComponent<Animator>();
                ResourceManager.Instance.GetResourceCaching_Controller(anim, (WeaponType)weaponInfo.property2, mercenaryInfo.sex);
                // Allies go to the deck captured at start and rivals go to OtherMercDic, in both
                // cases keyed by iPosx.
                if (isAllience)
                    GetMercenaryDic(deckIndex).Add(mercData.iPosx, mercenary);
                else
                    OtherMercDic.Add(mercData.iPosx, mercenary);
            }
        }
        // Incremented even when the table lookups fail, so CreateUnit's wait still ends.
        _nUnitLoadCount++;
    }

    //-----------------------------------------------------------------------------------------
    // Desc : PVP 상대방 장착 캐릭터 생성
    //-----------------------------------------------------------------------------------------
    IEnumerator CreateOtherPlayerUnit_Coroutine()
    {
        // The rival is built from the template matching its gender, which is also passed to the
        // equipment and controller setup.
        if (BattleManager.Instance.RivalInfo.iGender == 1)
            OtherPlayer = Instantiate(goMale) as GameObject;
        else
            OtherPlayer = Instantiate(goFemale) as GameObject;

        EquipSetting equipSetting = OtherPlayer.GetComponent<EquipSetting>();
        // Copies the rival's equipment item indexes, and a null slot stays 0. A missing weapon in
        // slot 5 is then replaced by the class default, for example DefaultWeapon[2] for iClass 3.
        int[] parts = new int[6];
        for (int i = 0; i < 6; i++)
        {
            if (BattleManager.Instance.RivalInfo.sEquip[i] != null)
                parts[i] = BattleManager.Instance.RivalInfo.sEquip[i].iItemIndex;
        }

        // 무기가 없을 경우는 기본 무기를 세팅 (선물받은 동료가 무기가 없을 수 있다)
        if (parts[5] == 0)
            parts[5] = GameSetting.DefaultWeapon[BattleManager.Instance.RivalInfo.iClass - 1];

        yield return StartCoroutine(EquipManager.Instance.ChangeAllParts_Coroutine(equipSetting,
                                                                            parts,
                                                                            BattleManager.Instance.RivalInfo.iHairType,
                                                                            BattleManager.Instance.RivalInfo.iHairColor,
                                                                            BattleManager.Instance.RivalInfo.iFaceType,
                                                                            BattleManager.Instance.RivalInfo.iGender));

        OtherPlayer.name = "OtherPlayer";
        OtherPlayer.transform.parent = _goUnitParent.transform;

        // 액션 컨트롤러 참조 설정
        ItemInfo weaponInfo = ItemTable.GetItemInfo(parts[5]);
        Animator anim = OtherPlayer.GetComponent<Animator>();
        ResourceManager.Instance.GetResourceCaching_Controller(anim, (WeaponType)weaponInfo.property2, BattleManager.Instance.RivalInfo.iGender);

        _nUnitLoadCount++;
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 몬스터 생성
    //-----------------------------------------------------------------------------------------
    public GameObject CreateMonsterUnit(int index)
    {
        // Returns null when the monster table has no entry. Otherwise it returns an inactive
        // object parented under the unit parent.
        MonsterInfo monsterInfo = tb_mob.GetMonsterInfo(index);
        if(monsterInfo == null)
            return null;

        GameObject monster = ResourceManager.Instance.GetResource_GameObject("monster/prefab/", monsterInfo.model, _goUnitParent);
		// The texture name is the model name plus the texture number padded to two digits. For
		// example, model M with texture 3 gives M_03.
		Texture2D monsterTexture = ResourceManager.Instance.GetResource_Texture2D("monster/texture/", string.Format("{0}_{1:00}", monsterInfo.model, monsterInfo.texture));
        SkinnedMeshRenderer[] skinned = monster.GetComponentsInChildren<SkinnedMeshRenderer>();
		MeshRenderer[] meshRenderers = monster.GetComponentsInChildren<MeshRenderer>();
		// Each renderer's .material is a per-renderer instance in Unity, so the texture does not
		// change other monsters built from the same prefab. If no texture is found, the prefab's
		// own texture is kept.
		foreach(SkinnedMeshRenderer skin in skinned)
		{
			if(monsterTexture != null)
			{
				skin.material.mainTexture = monsterTexture;
			}
		}
		foreach(MeshRenderer mesh in meshRenderers)
		{
			if(monsterTexture != null)
			{
				mesh.material.mainTexture = monsterTexture;
			}
		}
       
        // 몬스터 스케일 조절..
        float finalSize = monsterInfo.scale * 0.01f;
        // The table scale is a percentage. For example, 150 becomes a uniform scale of 1.5.
        monster.transform.localScale = new Vector3(finalSize, finalSize, finalSize);

        // The object is named by its table index, for example "301".
        monster.name = index.ToString();

        monster.SetActive(false);

        // 몬스터 그림자가 2개다... Shadow Projector 하나 지워주자
        Transform tr = monster.transform.Find("Shadow");
        // Uses DestroyImmediate, so the child is already gone from the object this method returns.
        if (tr != null)
        {
            DestroyImmediate(tr.gameObject);
        }

        return monster;
    }

	//-----------------------------------------------------------------------------------------
	// Desc : 용병 삭제
	//-----------------------------------------------------------------------------------------
	public void DeleteMercenary(byte key)
	{
		GameObject mercenary = null;
		// Acts only on the current deck's dictionary. The entry is removed at once, while Unity's
		// Destroy removes the object at the end of the frame. An unknown key does nothing.
		if (MercenaryDic.TryGetValue(key, out mercenary) == true)
		{
			MercenaryDic.Remove(key);
			Destroy(mercenary);
		}
	}

	//-----------------------------------------------------------------------------------------
	// Desc : 용병 변경
	//-----------------------------------------------------------------------------------------
	public void ChangeMercenary(byte oldMercID, byte newMercID)
	{
		// 255 means there is no previous mercenary to remove. The new key is then joined through
		// SetTeamIn in either case.
		if (oldMercID != 255)
		    DeleteMercenary(oldMercID);
		SetTeamIn(newMercID);
	}

	//-----------------------------------------------------------------------------------------
	// Desc : 팀 합류
	//-----------------------------------------------------------------------------------------
	void SetTeamIn(byte key)
	{
		SMERCENARY sMercData;
		// Returns silently if the key is not owned. A missing table entry also adds nothing.
		// Otherwise an inactive saveCharacter copy is stored under iPosx in the current deck, and
		// Add throws if that key is already present.
		if (UserInfo.Instance.HaveMercenary.TryGetValue(key, out sMercData) == false)
			return;

		MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(sMercData.iMercIndex);
		if (mercenaryInfo != null)
		{
            GameObject mercenary = Instantiate(saveCharacter) as GameObject;
            mercenary.name = string.Format("Merc_{0}", sMercData.iMercIndex.ToString());
		    mercenary.transform.parent = _goUnitParent.transform;

            MercenaryDic.Add(sMercData.iPosx, mercenary);
            mercenary.SetActive(false);
		}
	}

    //-----------------------------------------------------------------------------------------
    // Desc : 변수에 보관하고 있던 케릭터들을 원위치로 복귀 시킴
    //-----------------------------------------------------------------------------------------
    public void ReturnCharacter()
    {
        // Does nothing if Awake has not created the unit parent.
        if (_goUnitParent == null)
            return;

        // Reverses SetPlayerUnit: the object goes back under the unit parent, its Shadow child is
        // shown again, any weapon trail is destroyed, and the object is hidden.
        if (Player)
        {
            Player.transform.parent = _goUnitParent.transform;

            // 자식 그림자도 활성화를 해줘야
            Transform tr = Player.transform.Find("Shadow");
            if (tr != null)
            {
                tr.gameObject.SetActive(true);
            }

            if (Player.GetComponent<EquipSetting>().WeaponTrail != null)
                Player.GetComponent<EquipSetting>().WeaponTrail.DestoryTrail();

            Player.SetActive(false);
        }

        // Walks only the current deck's mercenaries. Friend, OtherPlayer and OtherMercDic are not
        // handled here.
        foreach (GameObject merc in MercenaryDic.Values)
        {
            merc.transform.parent = _goUnitParent.transform;

            // 자식 그림자도 활성화를 해줘야
            Transform tr = merc.transform.Find("Shadow");
            if (tr != null)
            {
                tr.gameObject.SetActive(true);
            }

            if (merc.GetComponent<EquipSetting>().WeaponTrail != null)
                merc.GetComponent<EquipSetting>().WeaponTrail.DestoryTrail();

            merc.SetActive(false);
        }
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 배틀 캐릭터 준비
    //-----------------------------------------------------------------------------------------
    public IEnumerator InitBattleUnit()
    {
        // 메인, 동료, 용병 복사캐릭터 생성
        yield return StartCoroutine(CreateUnit());

        // 몬스터 리스트 로딩, PVP에서는 몬스터 리스트 로딩을 사전에 하지 않아도 됨 (무조건 상대 케릭터만 등장)
        if (TempStorage.Instance.StageType != eStageType.ePvP && TempStorage.Instance.StageType != eStageType.eFriendBattle)
        {
            // Loads the monster bundles for every phase before SetMonsterUnit creates monsters.
            // PvP and friend battles skip this step because no monsters are placed.
            yield return StartCoroutine(LoadMonsterList());
        }

        // 메인, 동료, 용병 실제 신에 배치할 진형에 대한 정보
        FormationInfo_Player formation = GetAllienceFormationInfo();

        // 메인, 동료, 용병
        SetPlayerUnit(formation);
        // Runs after SetPlayerUnit with the same formation. The player takes cell 0 of its tactics
        // group, and the mercenaries in that group take the following cells.
        SetMercenaryUnit(formation);

        if (TempStorage.Instance.StageType == eStageType.ePvP
            || TempStorage.Instance.StageType == eStageType.eFriendBattle)
        {
            // Counts units per tactics group (1 to 3) in the same way as GetAllienceFormationInfo,
            // but from RivalInfo. Example: rival tactics 3 with mercenaries of tactics 1 and 3
            // gives [1, 0, 2].
            byte[] enemyCount = new byte[3];
            enemyCount[BattleManager.Instance.RivalInfo.iTactics - 1] = 1;
            for (int i = 0; i < 4; i++)
            {
                SMERCENARY mercInfo = BattleManager.Instance.RivalInfo.sMercenary[i];
                if (mercInfo.iMercIndex > 0 && mercInfo.iPosx != 255)
                    enemyCount[mercInfo.iTactics - 1]++;
            }

            // 상대방, 용병 실제 신에 배치할 진형에 대한 정보
            formation = tb_formation_player.GetFormation(enemyCount);

            // The rival side is placed with a formation looked up from its own counts, which
            // replaces the allied formation variable.
            SetOtherPlayerUnit(formation);
            SetOtherMercenaryUnit(formation);
        }
        else
        {
            // 동료, 도움용병, 몬스터
            SetFriendUnit();
            // Places the batch for BattleManager.currPhase.
            SetMonsterUnit();
            if (TempStorage.Instance.IsHelpMerc)
                SetHelpMercUnit();
        }
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 내 유닛 데이터를 기반으로 적절히 진형을 안배 (연합공격)
    //-----------------------------------------------------------------------------------------
    private FormationInfo_Player GetAllienceFormationInfo()
    {
        // One counter per tactics group, indexed by tactics minus 1. Example: player tactics 2 and
        // mercenaries of tactics 1, 2 and 2 gives [1, 3, 0], which selects the formation.
        byte[] unitCount = new byte[3];

        // 연합 메인빌딩
        unitCount[UserInfo.Instance.CharInfo.iTactics - 1] = 1;

        // 연합 용병
        for (int i = 0; i < 4; i++)
        {
            byte key = UserInfo.Instance.UseMercenaryKey[i];
            // 255 marks an empty deck slot. Exactly four deck slots are read.
            if (key < 0 || key == 255) continue;

            SMERCENARY mercInfo = UserInfo.Instance.HaveMercenary[key];        //해당 유저용병 리스트
            // Counts only real mercenaries that have a placed iPosx.
            if (mercInfo.iMercIndex > 0 && mercInfo.iPosx != 255)              //빈카드가 아닐경우만 등록
                unitCount[mercInfo.iTactics - 1]++;
        }

        return tb_formation_player.GetFormation(unitCount);
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 몬스터 LOD 버젼에 등장할 몬스터 리스트 얻어오기
    //-----------------------------------------------------------------------------------------
    IEnumerator LoadMonsterList()
    {
        // Collects the distinct monster indexes of every batch in the room, in the order they are
        // first seen. Example: batches [5, 7, 5] and [7, 9] give [5, 7, 9]. Batches missing from
        // the table are skipped.
        List<int> monsterList = new List<int>();

        for (int i = 0; i < BattleManager.Instance.roomInfo.BatchInfo.Count; i++)
        {
            int nBatchIndex = BattleManager.Instance.roomInfo.BatchInfo[i];

            BatchInfo batch = tb_mob_leveled.GetMonsterBatchInfo(nBatchIndex);
            if (batch != null)
            {
                for (int j = 0; j < batch.listMonster.Count; j++)
                {
                    if (!monsterList.Contains(batch.listMonster[j]))
                        monsterList.Add(batch.listMonster[j]);
                }
            }
        }

        // A single bundle load covers all phases, so later phases need no extra loading here.
        yield return StartCoroutine(ResourceManager.Instance.Load_AssetBundle_Monster(monsterList));
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 메인 유닛 정보 설정
    //-----------------------------------------------------------------------------------------
    void SetPlayerUnit(FormationInfo_Player formation)
    {
        // Moves the player to the battle parent with unit scale, hides its Shadow child and faces
        // it along Vector3.back. ReturnCharacter undoes the parent and the shadow change.
        Player.transform.parent = BattleScene.Instance.UnitParent;
        Player.transform.localScale = Vector3.one;
        Player.transform.Find("Shadow").gameObject.SetActive(false);
        Player.transform.localRotation = Quaternion.LookRotation(Vector3.back);

        UnitState unitState = Player.AddComponent<UnitState>();

        ItemInfo weaponInfo = ItemTable.GetItemInfo(UserInfo.Instance.CharUseItem[5].iItemIndex);
        // The weapon's property2 serves both as the skill index here and as the WeaponType below.
        SkillInfo skillInfo = tb_skill.GetSkillInfo((short)weaponInfo.property2);

        unitState.AttackType = skillInfo.tAttackRange;
        unitState.tWeaponType = (WeaponType)weaponInfo.property2;
        unitState.MaxMoveCount = Utility.GetMaxMoveCount(unitState.tWeaponType);
        unitState.Job = (MainJobType)UserInfo.Instance.CharInfo.iClass;
        unitState.Sex = UserInfo.Instance.CharInfo.iGender;
        unitState.Level = UserInfo.Instance.CharInfo.iLevel;
        unitState.Exp = UserInfo.Instance.CharInfo.iExp;
        unitState.Status = tb_pc_level.GetPcStat(UserInfo.Instance.CharInfo.iLevel, UserInfo.Instance.CharInfo.iClass);
        // Equipment status is computed while Status still holds the level-table attack values. The
        // minimum and maximum attack are overwritten with the weapon's value2 and value3 only
        // afterwards.
        unitState.EquipStatus = Utility.GetEquipStatus(UserInfo.Instance.CharUseItem, unitState.Status);
        unitState.Status.iAtk_Min = weaponInfo.value2; // 기본 무기의 값을 넣어주어야함 (Level Table에서 불러 오는 데이터가 틀림)
        unitState.Status.iAtk_Max = weaponInfo.value3; 
        unitState.ThisUnitType = UnitType.Player;
        unitState.IsAllience = true;

        unitState.cBaseAttack.nBaseIndex = skillInfo.nIndex;
        unitState.cBaseAttack.strEffect = Utility.GetBaseAttackEffectName(unitState.tWeaponType);
        unitState.cBaseAttack.byLevel = 1;
        unitState.Tactics = UserInfo.Instance.CharInfo.iTactics;
        // The player always takes the first cell of its tactics group.
        unitState.StartTile = formation.unitCell[unitState.Tactics - 1][0];
        // Arranges the unit on the tiles, then writes the grid, then registers it on the allied
        // side.
        TileManager.Instance.ArrangementUnit(unitState, false);
        GridManager.Instance.SetUnitGrid(unitState);

        BattleManager.Instance.AddUnit(true, unitState);
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 장착 용병 정보 설정
    //-----------------------------------------------------------------------------------------
    void SetMercenaryUnit(FormationInfo_Player formation)
    {
        // Starts with the player counted in its own group, so mercenary cells begin after the
        // player. Example: player tactics 2 and mercenaries of tactics 2, 2 and 1 get
        // unitCell[1][1], unitCell[1][2] and unitCell[0][0].
        byte[] unitCount = new byte[3];
        unitCount[UserInfo.Instance.CharInfo.iTactics - 1]++;

        // Maps each 1-based use position to a mercenary key, with 255 for an empty position.
        // Example: iUsePosx 3 with iPosx 8 sets sPosx[2] to 8. Units are then placed in
        // use-position order.
        byte[] sPosx = new byte[GameSetting.MAX_USE_MERC_COUNT];
        for (int j = 0; j < GameSetting.MAX_USE_MERC_COUNT; j++)
            sPosx[j] = 255;

        for (int i = 0; i < GameSetting.MAX_USE_MERC_COUNT; i++)
        {
            SUSEMERC useMercInfo = GameManager.Instance.GetMercDeck().sUseMerc[i];
            if (useMercInfo.iUsePosx > 0)
            {
                sPosx[useMercInfo.iUsePosx - 1] = useMercInfo.iPosx;
            }
        }

        for (int i = 0; i < GameSetting.MAX_USE_MERC_COUNT; i++)
        {
            if (sPosx[i] == 255) continue;

            GameObject goOriginUnit;
            // Skips positions whose mercenary has no built object in the current deck.
            if (!MercenaryDic.TryGetValue(sPosx[i], out goOriginUnit))
                continue;

            goOriginUnit.transform.parent = BattleScene.Instance.UnitParent;
            goOriginUnit.transform.localScale = Vector3.one;
            goOriginUnit.transform.Find("Shadow").gameObject.SetActive(false);
            goOriginUnit.transform.localRotation = Quaternion.LookRotation(Vector3.back);

            SMERCENARY mercInfo = UserInfo.Instance.HaveMercenary[sPosx[i]];        //해당 유저용병 리스트
            MercenaryInfo mercTableInfo = tb_merc.GetMercenaryInfo(mercInfo.iMercIndex); //해당 유저용병 정보
            UnitConditionInfo unitCondition = TableManager.Instance.GetMercConditionInfo(mercInfo.iMercIndex);
            SkillInfo skillInfo = tb_skill.GetSkillInfo(unitCondition.cBaseInfo.nBaseIndex);

            UnitState unitState = goOriginUnit.AddComponent<UnitState>();
            unitState.AttackType = skillInfo.tAttackRange;
            unitState.tWeaponType = mercTableInfo.weaponType;
            unitState.MaxMoveCount = Utility.GetMaxMoveCount(unitState.tWeaponType);
            unitState.Job = (MainJobType)mercTableInfo.job;
            unitState.Sex = mercTableInfo.sex;
            unitState.Level = mercInfo.iLevel;
            unitState.Exp = mercInfo.iExp;
            // Status comes from the mercenary index, level and upgrade count. EquipStatus stays
            // empty because mercenaries have no item slots here.
            unitState.Status = Utility.GetMercenaryStatus(mercInfo.iMercIndex, mercInfo.iLevel, mercInfo.iUpCount);
            unitState.EquipStatus = new SCharStatus();
            unitState.ThisUnitType = UnitType.Friend;
            unitState.IsAllience = true;

            unitState.cBaseAttack.nBaseIndex = unitCondition.cBaseInfo.nBaseIndex;
            unitState.cBaseAttack.strEffect = unitCondition.cBaseInfo.strEffect;
            unitState.cBaseAttack.byLevel = unitCondition.cBaseInfo.byLevel;
            unitState.ThisUnitType = UnitType.Mercenary;
            unitState.Key = mercInfo.iPosx;
            unitState.IsAllience = true;
            unitState.Tactics = mercInfo.iTactics;
            unitState.StartTile = formation.unitCell[unitState.Tactics - 1][unitCount[unitState.Tactics - 1]++];
            TileManager.Instance.ArrangementUnit(unitState, false);
            GridManager.Instance.SetUnitGrid(unitState);

            BattleManager.Instance.AddUnit(true, unitState);
        }
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 동료 유닛 정보 설정
    //-----------------------------------------------------------------------------------------
    void SetFriendUnit()
    {
        // Returns when no friend is selected. Unlike the other placers, it sets no StartTile and
        // calls no AddUnit; the state is only stored as BattleManager.friendUnit.
        if (selectFriend == null) return;

        Friend.transform.parent = BattleScene.Instance.UnitParent;
        Friend.transform.localScale = Vector3.one;

        Friend.transform.Find("Shadow").gameObject.SetActive(false);
        Friend.transform.localRotation = Quaternion.LookRotation(Vector3.back);

        // Wraps the friend's item indexes as SITEM with upgrade count 0, so GetEquipStatus reads
        // them the same way as the player's items.
        SITEM[] items = new SITEM[6];
        for (int i = 0; i < 6; i++)
        {
            items[i] = new SITEM();
            items[i].iItemIndex = selectFriend.sEquip[i];
            items[i].iUpCount = 0;
        }

        ItemInfo weaponInfo = ItemTable.GetItemInfo(selectFriend.sEquip[5]);
        SkillInfo skillInfo = tb_skill.GetSkillInfo((short)weaponInfo.property2);

        UnitState unitState = Friend.AddComponent<UnitState>();
        unitState.AttackType = skillInfo.tAttackRange;
        unitState.tWeaponType = (WeaponType)weaponInfo.property2;
        unitState.MaxMoveCount = Utility.GetMaxMoveCount(unitState.tWeaponType);
        unitState.Job = (MainJobType)selectFriend.iClass;
        unitState.Sex = selectFriend.iGender;
        unitState.Level = selectFriend.iLevel;
        unitState.Status = tb_pc_level.GetPcStat(selectFriend.iLevel, selectFriend.iClass);
        unitState.EquipStatus = Utility.GetEquipStatus(items, unitState.Status);
        unitState.Status.iAtk_Min = weaponInfo.value2;  // 기본 무기의 값을 넣어주어야함 (Level Table에서 불러 오는 데이터가 틀림)
        unitState.Status.iAtk_Max = weaponInfo.value3; 
        unitState.ThisUnitType = UnitType.Friend;
        unitState.IsAllience = true;

        unitState.cBaseAttack.nBaseIndex = skillInfo.nIndex;
        unitState.cBaseAttack.strEffect = Utility.GetBaseAttackEffectName(unitState.tWeaponType);
        unitState.cBaseAttack.byLevel = 1;
        // The friend's tactics value is taken from its class.
        unitState.Tactics = selectFriend.iClass;

        BattleManager.Instance.friendUnit = unitState;
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 도움용 용병
    //-----------------------------------------------------------------------------------------
    void SetHelpMercUnit()
    {
        // Friend here holds the help mercenary built by CreateHelpMercUnit_Coroutine.
        Friend.transform.parent = BattleScene.Instance.UnitParent;
        Friend.transform.localScale = Vector3.one;
        Friend.transform.Find("Shadow").gameObject.SetActive(false);
        Friend.transform.localRotation = Quaternion.LookRotation(Vector3.back);

        MercenaryInfo mercTableInfo = tb_merc.GetMercenaryInfo(UserInfo.Instance.HelpMercIndex); //해당 유저용병 정보
        UnitConditionInfo unitCondition = TableManager.Instance.GetMercConditionInfo(UserInfo.Instance.HelpMercIndex);
        SkillInfo skillInfo = tb_skill.GetSkillInfo(unitCondition.cBaseInfo.nBaseIndex);

        UnitState unitState = Friend.AddComponent<UnitState>();
        unitState.AttackType = skillInfo.tAttackRange;
        unitState.tWeaponType = mercTableInfo.weaponType;
        unitState.MaxMoveCount = Utility.GetMaxMoveCount(unitState.tWeaponType);
        unitState.Job = (MainJobType)mercTableInfo.job;
        unitState.Sex = mercTableInfo.sex;
        unitState.Level = GameSetting.MAX_MERC_LEVEL;
        // The level and the upgrade count (5) are fixed values rather than owned data.
        unitState.Status = Utility.GetMercenaryStatus(UserInfo.Instance.HelpMercIndex, GameSetting.MAX_MERC_LEVEL, 5);
        unitState.EquipStatus = new SCharStatus();
        unitState.ThisUnitType = UnitType.Friend;
        unitState.IsAllience = true;

        unitState.cBaseAttack.nBaseIndex = unitCondition.cBaseInfo.nBaseIndex;
        unitState.cBaseAttack.strEffect = unitCondition.cBaseInfo.strEffect;
        unitState.cBaseAttack.byLevel = unitCondition.cBaseInfo.byLevel;
        unitState.Tactics = mercTableInfo.job;

        // Both this method and SetFriendUnit write friendUnit. InitBattleUnit calls this one last,
        // so when both apply, the help mercenary's state is kept.
        BattleManager.Instance.friendUnit = unitState;
    }


    //-----------------------------------------------------------------------------------------
    // Desc : 몬스터 정보 설정    
    //-----------------------------------------------------------------------------------------
    public void SetMonsterUnit()
    {
        // currPhase indexes roomInfo.BatchInfo, and a batch missing from the table places nothing.
        BatchInfo batchInfo = tb_mob_leveled.GetMonsterBatchInfo(BattleManager.Instance.roomInfo.BatchInfo[BattleManager.Instance.currPhase]);
        if (batchInfo == null)
            return;
        // The monster formation comes from the batch's groupID.
        FormationInfo_Mob formation = tb_formation_mob.GetFormation(batchInfo.groupID);

        if (batchInfo == null || formation == null)
            return;

        // The i-th monster takes cellList[i]. For example, a batch of four monsters with three
        // cells logs an error for the fourth and skips it.
        int nMaxMonsterCount = batchInfo.listMonster.Count;
        for (int i = 0; i < nMaxMonsterCount; i++)
        {
            int index = batchInfo.listMonster[i];
            // The object is created and moved to the battle parent before the table checks below.
            GameObject monster = CreateMonsterUnit(index);
            monster.transform.parent = BattleScene.Instance.UnitParent;

            MonsterInfo monsterInfo = tb_mob.GetMonsterInfo(index);
            if (monsterInfo == null)
                continue;

            UnitConditionInfo monsterCondition = MonsterConditionTable.GetMonsterConditionInfo(index);
            if (monsterCondition == null)
                continue;

            SkillInfo skillInfo = tb_skill.GetSkillInfo(monsterCondition.cBaseInfo.nBaseIndex);
            if (skillInfo == null)
                continue;

            if (i >= formation.cellList.Count)
            {
                LogManager.LogError("[SetMonsterUnit] Formation array out of range | Formation ID : {0}, Batch ID : {1}", formation.groupID, BattleManager.Instance.roomInfo.BatchInfo[BattleManager.Instance.currPhase]);
                continue;
            }

            UnitState unitState = monster.AddComponent<UnitState>();
            unitState.AttackType = skillInfo.tAttackRange;
            // The monster's moveType is read as a WeaponType to get its move count.
            unitState.MaxMoveCount = Utility.GetMaxMoveCount((WeaponType)monsterInfo.moveType);
            unitState.Job = MainJobType.monster;
            unitState.Sex = 0;
            // Key holds the monster's table index.
            unitState.Key = index;
            unitState.Level = monsterInfo.level;
            unitState.Status = monsterInfo.status;
            unitState.EquipStatus = new SCharStatus();
            unitState.ThisUnitType = UnitType.Monster;
            unitState.IsAllience = false;
            unitState.TileSize = monsterInfo.tileSizeType;
            // The base attack is copied whole from the condition table rather than built field by
            // field.
            unitState.cBaseAttack = monsterCondition.cBaseInfo;
            unitState.StartTile = formation.cellList[i];

            TileManager.Instance.ArrangementUnit(unitState, false);
            GridManager.Instance.SetUnitGrid(unitState);

            BattleManager.Instance.AddUnit(false, unitState);
        }
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 상대 유닛 정보 설정
    //-----------------------------------------------------------------------------------------
    void SetOtherPlayerUnit(FormationInfo_Player formation)
    {
        // The rival keeps its template rotation; unlike the allied units, no LookRotation is set.
        OtherPlayer.transform.parent = BattleScene.Instance.UnitParent;
        OtherPlayer.transform.localScale = Vector3.one;
        OtherPlayer.transform.Find("Shadow").gameObject.SetActive(false);

        UnitState unitState = OtherPlayer.AddComponent<UnitState>();

        ItemInfo weaponInfo = ItemTable.GetItemInfo(BattleManager.Instance.RivalInfo.sEquip[5].iItemIndex);
        SkillInfo skillInfo = tb_skill.GetSkillInfo((short)weaponInfo.property2);

        unitState.AttackType = skillInfo.tAttackRange;
        unitState.tWeaponType = (WeaponType)weaponInfo.property2;
        unitState.MaxMoveCount = Utility.GetMaxMoveCount(unitState.tWeaponType);
        unitState.Job = (MainJobType)BattleManager.Instance.RivalInfo.iClass;
        unitState.Sex = BattleManager.Instance.RivalInfo.iGender;
        unitState.Level = BattleManager.Instance.RivalInfo.iLevel;
        unitState.Status = tb_pc_level.GetPcStat(BattleManager.Instance.RivalInfo.iLevel, BattleManager.Instance.RivalInfo.iClass);
        unitState.EquipStatus = Utility.GetEquipStatus(BattleManager.Instance.RivalInfo.sEquip, unitState.Status);
        unitState.Status.iAtk_Min = weaponInfo.value2;  // 기본 무기의 값을 넣어주어야함 (Level Table에서 불러 오는 데이터가 틀림)
        unitState.Status.iAtk_Max = weaponInfo.value3; 
        unitState.ThisUnitType = UnitType.OtherPlayer;
        unitState.IsAllience = false;

        unitState.cBaseAttack.nBaseIndex = skillInfo.nIndex;
        unitState.cBaseAttack.strEffect = Utility.GetBaseAttackEffectName(unitState.tWeaponType);
        unitState.cBaseAttack.byLevel = 1;
        unitState.Tactics = BattleManager.Instance.RivalInfo.iTactics;
        // The rival takes the first cell of its tactics group in the rival formation.
        unitState.StartTile = formation.unitCell[unitState.Tactics - 1][0];
        TileManager.Instance.ArrangementUnit(unitState, false);
        GridManager.Instance.SetUnitGrid(unitState);

        BattleManager.Instance.AddUnit(false, unitState);
    }

    //-----------------------------------------------------------------------------------------
    // Desc : 상대 용병 설정
    //-----------------------------------------------------------------------------------------
    void SetOtherMercenaryUnit(FormationInfo_Player formation)
    {
        // Starts with the rival counted in its group, so its mercenaries take the following cells,
        // as in SetMercenaryUnit.
        byte[] unitCount = new byte[3];
        unitCount[BattleManager.Instance.RivalInfo.iTactics - 1]++;

        // Keeps only rival mercenaries with iDeckBit above 0, at their original slot index. Other
        // slots stay null and are skipped.
        SMERCENARY[] sMerc = new SMERCENARY[GameSetting.MAX_USE_MERC_COUNT];
        for (int i = 0; i < GameSetting.MAX_USE_MERC_COUNT; i++)
        {
            SMERCENARY merc = BattleManager.Instance.RivalInfo.sMercenary[i];
            if (merc.iDeckBit > 0)
                sMerc[i] = merc;
        }
        

        for (int i = 0; i < GameSetting.MAX_USE_MERC_COUNT; i++)
        {
            if (sMerc[i] == null) continue;

            GameObject goOriginUnit;
            // Objects are looked up by iPosx, which matches how CreateUnit filled OtherMercDic.
            if (!OtherMercDic.TryGetValue(sMerc[i].iPosx, out goOriginUnit))
                continue;

            goOriginUnit.transform.parent = BattleScene.Instance.UnitParent;
            goOriginUnit.transform.localScale = Vector3.one;
            goOriginUnit.transform.Find("Shadow").gameObject.SetActive(false);

            SMERCENARY mercInfo = sMerc[i];        //해당 유저용병 리스트
            MercenaryInfo mercTableInfo = tb_merc.GetMercenaryInfo(mercInfo.iMercIndex); //해당 유저용병 정보

            UnitConditionInfo unitCondition = TableManager.Instance.GetMercConditionInfo(mercInfo.iMercIndex);
            SkillInfo skillInfo = tb_skill.GetSkillInfo(unitCondition.cBaseInfo.nBaseIndex);

            UnitState unitState = goOriginUnit.AddComponent<UnitState>();
            unitState.AttackType = skillInfo.tAttackRange;
            unitState.tWeaponType = mercTableInfo.weaponType;
            unitState.MaxMoveCount = Utility.GetMaxMoveCount(unitState.tWeaponType);
            unitState.Job = (MainJobType)mercTableInfo.job;
            unitState.Sex = mercTableInfo.sex;
            unitState.Level = mercInfo.iLevel;
            unitState.Exp = mercInfo.iExp;
            unitState.Status = Utility.GetMercenaryStatus(mercInfo.iMercIndex, mercInfo.iLevel, mercInfo.iUpCount);
            unitState.EquipStatus = new SCharStatus();
            unitState.ThisUnitType = UnitType.Friend;
            unitState.IsAllience = true;

            unitState.cBaseAttack.nBaseIndex = unitCondition.cBaseInfo.nBaseIndex;
            unitState.cBaseAttack.strEffect = unitCondition.cBaseInfo.strEffect;
            unitState.cBaseAttack.byLevel = unitCondition.cBaseInfo.byLevel;
            unitState.ThisUnitType = UnitType.OtherMercenary;
            // Key is the slot index in RivalInfo.sMercenary, not iPosx.
            unitState.Key = i;
            unitState.IsAllience = false;
            unitState.Tactics = mercInfo.iTactics;
            // Picks the next free cell of the mercenary's tactics group, counting after the rival
            // player.
            unitState.StartTile = formation.unitCell[unitState.Tactics - 1][unitCount[unitState.Tactics - 1]++];
            TileManager.Instance.ArrangementUnit(unitState, false);
            GridManager.Instance.SetUnitGrid(unitState);

            // Registered on the enemy side.
            BattleManager.Instance.AddUnit(false, unitState);
        }
    }
}
