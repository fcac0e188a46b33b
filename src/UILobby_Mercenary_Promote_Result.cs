/*
 * Shows the result of a mercenary promotion: two source mercenaries stand in their slots, then
 * after a delay the promoted mercenary plays a success or failure emotion on its own. SetMercenary
 * must run first, because it opens the view panel and caches the slot transforms that every later
 * step uses. SetValue then opens the system message panel, builds the result model into the temp
 * slot and starts the Result coroutine. Result swaps the temp slot into the make slot, hides the
 * source slots and effect, and sets _bFinish. BtnTouchExit does nothing until _bFinish is set.
 */
using UnityEngine;
using System.Collections;


public class UILobby_Mercenary_Promote_Result : MonoBehaviour
{
    [SerializeField] private Transform _goViewTopLeft;
    [SerializeField] private Transform _goViewBottomRight;

    [SerializeField] private UITexture _uiTextureS;

    /// <summary>
    /// View panel opened by SetMercenary; SetLobbyUnit reads its
    /// UILobby_Mercenary_Promote_Result_View to color the grade effects.
    /// </summary>
    private GameObject _GoViewPanel;
    /// <summary>
    /// Slot "0" under "Character Root"; holds the main source mercenary.
    /// </summary>
    private Transform _tfMercenaryMain;
    /// <summary>
    /// Slot "1"; holds the sub source mercenary.
    /// </summary>
    private Transform _tfMercenarySub;
    /// <summary>
    /// Slot "2"; at the end of Result the temp slot is reparented under it.
    /// </summary>
    private Transform _tfMercenaryMake;
    /// <summary>
    /// Slot "temp"; SetValue builds the promoted mercenary here, hidden from the final layout until
    /// Result moves it.
    /// </summary>
    private Transform _tfMercenaryTemp;
    private Transform _tfEffect;

    /// <summary>
    /// Model built for the main mercenary by SetLobbyUnit.
    /// </summary>
    private GameObject _goMercMain;
    /// <summary>
    /// Model built with bTemp true (the promoted mercenary); Result drives its animator and weapon
    /// placement.
    /// </summary>
    private GameObject _goMerc;
    /// <summary>
    /// Set at the end of Result; BtnTouchExit ignores touches until then.
    /// </summary>
    private bool _bFinish = false;
	/// <summary>
	/// Success flag stored by SetValue and read by Result after its delay, both to show _uiTextureS
	/// and to pick the emotion.
	/// </summary>
	private bool _bResult = false;

    void OnEnable()
    {
        // Points the view camera's viewport at this panel's two corner transforms, so the 3D
        // models are framed inside this panel's area.
        UIViewport _viewPort = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
        _viewPort.topLeft = _goViewTopLeft.transform;
        _viewPort.bottomRight = _goViewBottomRight.transform;
    }

    void OnDisable()
    {
        // The two companion panels are closed only when DestroyManager.UIManager is true.
        if (DestroyManager.UIManager == true)
        {
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_PROMOTE_RESULT_SYSTEM, true);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_PROMOTE_RESULT_VIEW, true);
        }
    }

    public void SetMercenary( byte _Mainbyte, byte _Subbyte)
    {
        // The view panel must exist before any model is built, since every slot transform comes
        // from its "Character Root" and "Effect" children.
        UIPanel panel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_PROMOTE_RESULT_VIEW, null);
        _GoViewPanel = panel.gameObject;
        Transform merc = panel.transform.FindChild("Character Root");
        _tfMercenaryMain = merc.FindChild("0");
        _tfMercenarySub = merc.FindChild("1");
        _tfMercenaryMake = merc.FindChild("2");
        _tfMercenaryTemp = merc.FindChild("temp");
        _tfEffect = panel.transform.FindChild("Effect");
        SetLobbyUnit(_Mainbyte, _Subbyte);
    }

    void SetMercenaryTarget(byte MercByte, Transform parent, bool bTemp = false)
    {
        // 255 means no mercenary at this position; nothing is built. Otherwise MercByte indexes
        // the user's owned mercenaries.
        if (MercByte != 255)
        {
            MysticTower.SMERCENARY haveMercenary = MonoSingleton<UserInfo>.Instance.HaveMercenary[MercByte];
            MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(haveMercenary.iMercIndex);
            if (mercenaryInfo != null)
            {
                LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercenaryInfo.lookIndex);
                FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
                // Without a look or face entry the character cannot be dressed, so the whole
                // result panel is closed instead.
                if (lookInfo == null || faceInfo == null)
                {
                    MonoSingleton<UIManager>.Instance.ClosePanel(gameObject, true);
                    return;
                }
                GameObject go;

                // Any sex value other than male loads the female prefab.
                if (mercenaryInfo.sex == (byte)SexType.male)
                {
                    go = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/",  "male", parent.gameObject);
                }
                else
                {
                    go = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "female", parent.gameObject);
                }

                Animator anim = go.GetComponent<Animator>();
                // The animator controller is picked by weapon type; it stays spear when the look's
                // weapon part has no item entry, otherwise it is the item's property2.
                WeaponType weaponType = WeaponType.spear;
                ItemInfo weaponInfo = ItemTable.GetItemInfo(lookInfo.parts[(byte)AvatarParts.weapon]);
                if (weaponInfo != null)
                {
                    weaponType = (WeaponType)(byte)weaponInfo.property2;
                }
                MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(anim, weaponType, mercenaryInfo.sex);

                EquipSetting _equipSetting = null;
                _equipSetting = go.GetComponent<EquipSetting>();
                // Dressing runs as a coroutine, so the model may still show default parts for some
                // frames after this returns.
                StartCoroutine(LoadCharacter(lookInfo, faceInfo, mercenaryInfo.sex, _equipSetting));
                // Only the temp build is remembered in _goMerc; builds into other slots are not
                // kept.
                if (bTemp == true)
                {
                    _goMerc = go;
                }
            }
        }
    }

    /// <summary>
    /// Same build steps as the byte overload, but from a mercenary record passed in, not from the
    /// user's owned list.
    /// </summary>
    void SetMercenaryTarget(MysticTower.SMERCENARY newMerc, Transform parent, bool bTemp = false)
    {
        MysticTower.SMERCENARY haveMercenary = newMerc;
        MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(haveMercenary.iMercIndex);
        if (mercenaryInfo != null)
        {
            LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercenaryInfo.lookIndex);
            FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
            if (lookInfo == null || faceInfo == null)
            {
                MonoSingleton<UIManager>.Instance.ClosePanel(gameObject, true);
                return;
            }
            GameObject go;

            if (mercenaryInfo.sex == (byte)SexType.male)
            {
                go = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "male", parent.gameObject);
            }
            else
            {
                go = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "female", parent.gameObject);
            }

            Animator anim = go.GetComponent<Animator>();
            WeaponType weaponType = WeaponType.spear;
            ItemInfo weaponInfo = ItemTable.GetItemInfo(lookInfo.parts[(byte)AvatarParts.weapon]);
            if (weaponInfo != null)
            {
                weaponType = (WeaponType)(byte)weaponInfo.property2;
            }
            MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(anim, weaponType, mercenaryInfo.sex);

            EquipSetting _equipSetting = null;
            _equipSetting = go.GetComponent<EquipSetting>();
            StartCoroutine(LoadCharacter(lookInfo, faceInfo, mercenaryInfo.sex, _equipSetting));
            if (bTemp == true)
            {
                _goMerc = go;
            }
        }
    }

    /// <summary>
    /// Builds the main mercenary into slot "0" and the sub into slot "1"; each is skipped when its
    /// position is 255.
    /// </summary>
    void SetLobbyUnit( byte _Mainbyte, byte _Subbyte)
    {
        MysticTower.SMERCENARY haveMercenary;
        // The main model is kept in _goMercMain; the sub model is not stored in a field.
        if (_Mainbyte != 255)
        {
            haveMercenary = MonoSingleton<UserInfo>.Instance.HaveMercenary[_Mainbyte];
            MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(haveMercenary.iMercIndex);
            if (mercenaryInfo != null)
            {
                LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercenaryInfo.lookIndex);
                FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
                // Closing here also skips the sub mercenary, because the method returns before
                // reaching it.
                if (lookInfo == null || faceInfo == null)
                {
                    MonoSingleton<UIManager>.Instance.ClosePanel(gameObject, true);
                    return;
                }
                if (mercenaryInfo.sex == (byte)SexType.male)
                {
                    _goMercMain = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "male", _tfMercenaryMain.gameObject);
                }
                else
                {
                    _goMercMain = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "female", _tfMercenaryMain.gameObject);
                }

                Animator anim = _goMercMain.GetComponent<Animator>();
                WeaponType weaponType = WeaponType.spear;
                ItemInfo weaponInfo = ItemTable.GetItemInfo(lookInfo.parts[(byte)AvatarParts.weapon]);
                if (weaponInfo != null)
                {
                    weaponType = (WeaponType)(byte)weaponInfo.property2;
                }
                MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(anim, weaponType, mercenaryInfo.sex);

                EquipSetting _equipSetting = null;
                _equipSetting = _goMercMain.GetComponent<EquipSetting>();
                StartCoroutine(LoadCharacter(lookInfo, faceInfo, mercenaryInfo.sex, _equipSetting));

                // The left effect takes the main mercenary's current grade, the right effect the
                // sub's.
                _GoViewPanel.GetComponent<UILobby_Mercenary_Promote_Result_View>()._EffectLeft.SetGradeColor(mercenaryInfo.grade_current);
            }
        }

        if (_Subbyte != 255)
        {
            haveMercenary = MonoSingleton<UserInfo>.Instance.HaveMercenary[_Subbyte];
            MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(haveMercenary.iMercIndex);
            if (mercenaryInfo != null)
            {
                LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercenaryInfo.lookIndex);
                FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
                if (lookInfo == null || faceInfo == null)
                {
                    MonoSingleton<UIManager>.Instance.ClosePanel(gameObject, true);
                    return;
                }
                GameObject go;

                if (mercenaryInfo.sex == (byte)SexType.male)
                {
                    go = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "male", _tfMercenarySub.gameObject);
                }
                else
                {
                    go = MonoSingleton<ResourceManager>.Instance.GetResource_GameObject("Character/Prefab/", "female", _tfMercenarySub.gameObject);

                }

                Animator anim = go.GetComponent<Animator>();
                WeaponType weaponType = WeaponType.spear;
                ItemInfo weaponInfo = ItemTable.GetItemInfo(lookInfo.parts[(byte)AvatarParts.weapon]);
                if (weaponInfo != null)
                {
                    weaponType = (WeaponType)(byte)weaponInfo.property2;
                }
                MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(anim, weaponType, mercenaryInfo.sex);

                EquipSetting _equipSetting = null;
                _equipSetting = go.GetComponent<EquipSetting>();
                StartCoroutine(LoadCharacter(lookInfo, faceInfo, mercenaryInfo.sex, _equipSetting));

                _GoViewPanel.GetComponent<UILobby_Mercenary_Promote_Result_View>()._EffectRight.SetGradeColor(mercenaryInfo.grade_current);
            }
        }
    }

    /// <summary>
    /// Shows the loading-wait panel while EquipManager applies every look part plus hair and face,
    /// then closes it once that coroutine finishes.
    /// </summary>
    IEnumerator LoadCharacter(LookInfo lookInfo, FaceInfo faceInfo, byte sex, EquipSetting _equipSetting)
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT, null);

        // Yielding on the nested StartCoroutine makes this coroutine wait until all parts are
        // applied before the wait panel closes.
        yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(_equipSetting, lookInfo.parts, faceInfo.hairModel, faceInfo.hairTexture, faceInfo.faceTexture, sex));

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING_WAIT, false);
    }

	/// <summary>
	/// Call after SetMercenary: this uses _tfMercenaryTemp, and Result later uses the other cached
	/// slots.
	/// </summary>
	public void SetValue(bool success, MysticTower.SMERCENARY sMerc)
	{
		this._bResult = success;

		UILobby_Mercenary_Promote_Result_System msg = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_PROMOTE_RESULT_SYSTEM, null).GetComponent<UILobby_Mercenary_Promote_Result_System> ();
		// The message panel shows the promoted mercenary's star grade, name and rarity right away;
		// the success mark appears only later in Result.
		msg.SetPromote (sMerc.iMercIndex);

        // The result model is looked up in the user's owned list at sMerc's position, so that
        // entry is expected to already hold the promoted mercenary.
        SetMercenaryTarget(sMerc.iPosx, _tfMercenaryTemp, true);

		StartCoroutine (Result ());
    }

	/// <summary>
	/// Holds the reveal for 5 seconds, then shows the outcome and rearranges the slots so only the
	/// result model stays visible.
	/// </summary>
	IEnumerator Result()
	{
        yield return new WaitForSeconds(5f);

        NGUITools.SetActive(_uiTextureS.gameObject, _bResult);

        // Fetches the system panel again through OpenPanel rather than caching it in SetValue.
        UILobby_Mercenary_Promote_Result_System msg = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_PROMOTE_RESULT_SYSTEM, null).GetComponent<UILobby_Mercenary_Promote_Result_System>();

        if (_bResult)
        {
            msg.ShowSuccess();
        }

        // Takes the model out of battle pose into lobby idle with its weapon on its back before
        // the emotion plays.
        Animator anim = _goMerc.GetComponent<Animator>();
        anim.SetBool("Battle", false);
        anim.SetBool("LobbyIdle", true);
        MonoSingleton<EquipManager>.Instance.SetWeaponToBack(_goMerc);

        if (_bResult)
        {
            // Emotion 3 on success, 6 on failure; EmotionNum is set first and CurrEmotionNum one
            // frame later.
            anim.SetInteger("EmotionNum", 3);
            yield return null;
            anim.SetInteger("CurrEmotionNum", 3);
        }
        else
        {
            anim.SetInteger("EmotionNum", 6);
            yield return null;
            anim.SetInteger("CurrEmotionNum", 6);
        }

        // Reparenting with zeroed local position and rotation puts the result model exactly on the
        // make slot's pose.
        _tfMercenaryTemp.parent = _tfMercenaryMake;
        _tfMercenaryTemp.localPosition = Vector3.zero;
        _tfMercenaryTemp.localRotation = Quaternion.Euler(Vector3.zero);

        _tfMercenaryMain.gameObject.SetActive(false);
        _tfMercenarySub.gameObject.SetActive(false);

        _tfEffect.gameObject.SetActive(false);

        _bFinish = true;
	}

	/// <summary>
	/// Touches before Result completes are ignored; afterwards it closes the result and promote
	/// panels and destroys the detail-info panel.
	/// </summary>
	public void BtnTouchExit()
	{
        if (_bFinish == false)
        {
            return;
        }
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_PROMOTE_RESULT, true);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_PROMOTE, true);
        MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO);
    }
}
