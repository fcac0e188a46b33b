/*
 * Shows a random level-up result: one mercenary is built into slot "2" of the view panel and plays
 * a happy emotion, and the system panel shows the level gain. SetMercenary must run before
 * SetLevel, because Result animates the model that SetMercenary builds. Exit is allowed only after
 * Result ends. On disable the detail-info panel is refreshed for the same mercenary position, and
 * on destroy it is reopened and the companion panels are closed.
 */
using UnityEngine;
using System.Collections;

public class UILobby_Mercenary_RandomLevelUp_Result : MonoBehaviour
{
    [SerializeField]
    private Transform _goViewTopLeft;

    [SerializeField]
    private Transform _goViewBottomRight;

    private Transform _tfMercenaryMain;

    private GameObject _goMercMain;

    /// <summary>
    /// Set by Result half a second after the emotion starts; BtnTouchExit waits for it.
    /// </summary>
    private bool _bFinish = false;

    /// <summary>
    /// Position of the mercenary in the user's owned list; 255 means none, so SetLobbyUnit builds
    /// nothing.
    /// </summary>
    private byte _MercPosX = 255;

    void OnEnable()
    {
        UIViewport _viewPort = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
        _viewPort.topLeft = _goViewTopLeft.transform;
        _viewPort.bottomRight = _goViewBottomRight.transform;
    }

    void OnDisable()
    {
        // Hands the stored position back to the detail-info panel so it redraws the levelled
        // mercenary and takes back the camera viewport.
        UILobby_Mercenary_Detail_Info info = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO).GetComponent<UILobby_Mercenary_Detail_Info>();
        if (info != null)
        {
            info.UpdateMercenary(_MercPosX);
            info.ResetViewPort();
        }
    }
    void OnDestroy()
    {
        // The detail-info panel is reopened whenever this panel is destroyed.
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_DETAIL_INFO, null);

        if (DestroyManager.UIManager == true)
        {
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_RANDOMLEVELUP_RESULT_SYSTEM, true);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_RANDOMLEVELUP_RESULT_VIEW, true);
        }
    }

    public void SetMercenary(byte _Mainbyte)
    {
        // Stored before the build so OnDisable can refresh the detail-info panel for this position
        // even if the build stops early.
        _MercPosX = _Mainbyte;

        UIPanel panel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_RANDOMLEVELUP_RESULT_VIEW, null);
        Transform merc = panel.transform.FindChild("Character Root");
        // Only slot "2" is used here, unlike the promote result, which fills slots "0" and "1".
        _tfMercenaryMain = merc.FindChild("2");

        SetLobbyUnit();
    }


    void SetLobbyUnit()
    {
        if (_MercPosX != 255)
        {
            MysticTower.SMERCENARY haveMercenary = MonoSingleton<UserInfo>.Instance.HaveMercenary[_MercPosX];
            MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(haveMercenary.iMercIndex);
            if (mercenaryInfo != null)
            {
                LookInfo lookInfo = MonoSingleton<TableManager>.Instance.GetLookInfo(mercenaryInfo.lookIndex);
                FaceInfo faceInfo = MonoSingleton<TableManager>.Instance.GetFaceInfo(mercenaryInfo.faceIndex);
                // A missing look or face closes this result panel by id and builds no model.
                if (lookInfo == null || faceInfo == null)
                {
                    MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_RANDOMLEVELUP_RESULT, true);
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
                // Controller choice falls back to spear when the weapon part has no item entry.
                ItemInfo weaponInfo = ItemTable.GetItemInfo(lookInfo.parts[(byte)AvatarParts.weapon]);
                if (weaponInfo != null)
                {
                    weaponType = (WeaponType)(byte)weaponInfo.property2;
                }
                MonoSingleton<ResourceManager>.Instance.GetResourceCaching_Controller(anim, weaponType, mercenaryInfo.sex);

                EquipSetting _equipSetting = null;
                _equipSetting = _goMercMain.GetComponent<EquipSetting>();
                StartCoroutine(LoadCharacter(lookInfo, faceInfo, mercenaryInfo.sex, _equipSetting));
            }
        }
    }

    /// <summary>
    /// Keeps the loading-wait panel open until EquipManager has applied all look, hair and face
    /// parts.
    /// </summary>
    IEnumerator LoadCharacter(LookInfo lookInfo, FaceInfo faceInfo, byte sex, EquipSetting _equipSetting)
    {
        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT, null);

        yield return StartCoroutine(MonoSingleton<EquipManager>.Instance.ChangeAllParts_Coroutine(_equipSetting, lookInfo.parts, faceInfo.hairModel, faceInfo.hairTexture, faceInfo.faceTexture, sex));

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING_WAIT, false);
    }

    public void SetLevel(int level)
    {
        // The level label becomes "+N", e.g. 4 gives "+4".
        UILobby_Mercenary_RandomLevelUp_Result_System msg = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_MERCENARY_RANDOMLEVELUP_RESULT_SYSTEM, null).GetComponent<UILobby_Mercenary_RandomLevelUp_Result_System>();
        msg.SetLevel(level);

        StartCoroutine(Result());
    }

    IEnumerator Result()
    {
        // Reads _goMercMain, so it needs SetMercenary to have built the model first.
        Animator anim = _goMercMain.GetComponent<Animator>();
        anim.SetBool("Battle", false);
        anim.SetBool("LobbyIdle", true);
        MonoSingleton<EquipManager>.Instance.SetWeaponToBack(_goMercMain);

        // Emotion 3 is always used here; EmotionNum comes one frame before CurrEmotionNum.
        anim.SetInteger("EmotionNum", 3);
        yield return null;
        anim.SetInteger("CurrEmotionNum", 3);
        // Exit stays blocked for half a second after the emotion starts.
        yield return new WaitForSeconds(0.5f);

        _bFinish = true;
    }

    public void BtnTouchExit()
    {
        if (_bFinish == false)
        {
            return;
        }
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_RANDOMLEVELUP_RESULT, true);
    }
}
