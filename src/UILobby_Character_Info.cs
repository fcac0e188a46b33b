/*
 * Drives the lobby character info screen. Enabling it hides the player, opens the view panel,
 * parents the player under that panel's character root so the mouse spinner turns it, resets its
 * pose and weapon, then opens the system panel. Disabling hides any tooltip, hands the player back
 * only if it still hangs under the spinner target, and closes both panels; destroying the screen
 * destroys them. Toggles and buttons send a tactics change, close the sell box or the screen, and
 * show skill tooltips.
 */
using UnityEngine;

public class UILobby_Character_Info : MonoBehaviour
{
    [SerializeField]
    GameObject _goViewTopLeft;

    [SerializeField]
    GameObject _goViewBottomRight;

    [SerializeField]
    SpinWithMouse _spinWithMouse;

    [SerializeField]
    UILobby_Character_Info_Inven _scInven;

    [SerializeField]
    UILobby_Character_Info_Skill _scSkill;

    [SerializeField]
    UIToggle[] _uiTogglePosition;

    public UILobby_Character_Info_Inven Inven{ get{ return _scInven; } }
    public UILobby_Character_Info_Skill Skill{ get{ return _scSkill; } }


	public Transform tfBaseItem; // 착용 무기
	public Transform tfDetailUI; // 무기 상세
	public Transform tfDetailViewBtn; // 상세보기 선택 버튼
	public Transform tfEquipBtn; // 장착 버튼
	public Transform tfSkillTab; // 스킬 리스트 선택 버튼
	public Transform tfBaseSkill; // 스킬 버튼
	public Transform tfLearnBtn; // 배우기 버튼
	public Transform tfApplyBtn; // 적용 버튼
	public Transform tfApplyMark; // 적용된 표시
	public Transform tfEquipWeapon; // 무기 착용 여부
	public Transform tfUpBtn; // 강화 버튼
	public Transform tfBackBtn; // 뒤로가기 버튼

    void Awake()
    {
        // iTactics is treated as 1-based: a value of 1 turns on _uiTogglePosition[0], while 0 or a
        // value above the array length throws.
        _uiTogglePosition[MonoSingleton<UserInfo>.Instance.CharInfo.iTactics-1].value = true;
    }

    void OnDestroy()
    {
        if (DestroyManager.UIManager == true)
        {
            MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_CHARACTER_INFO_VIEW);
            MonoSingleton<UIManager>.Instance.DestroyPanel(G_ID.LOBBY_CHARACTER_INFO_SYSTEM);
        }
    }

    void OnEnable()
    {
        MonoSingleton<UnitManager>.Instance.Player.SetActive(false);

        UIPanel panel = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_INFO_VIEW);

        #region 캐릭터 회전시 적용될 보정정보

        Transform tfCharRoot = panel.transform.FindChild("Character Root");
        // The root starts at a fixed 170 degree yaw each time the screen opens, before the
        // spinner's rotation applies.
        tfCharRoot.localRotation = Quaternion.Euler(0f, 170f, 0f);
        _spinWithMouse.target = tfCharRoot;
        MonoSingleton<UnitManager>.Instance.Player.transform.parent = tfCharRoot;
        UIViewport vp = MonoSingleton<UIManager>.Instance.goViewCamera.GetComponent<UIViewport>();
        vp.topLeft      = _goViewTopLeft.transform;
        vp.bottomRight  = _goViewBottomRight.transform;

        #endregion

        // Clearing the local transform after reparenting puts the player exactly at the root's
        // origin, unrotated and at unit scale.
        MonoSingleton<UnitManager>.Instance.Player.transform.localPosition = Vector3.zero;
        MonoSingleton<UnitManager>.Instance.Player.transform.localRotation = Quaternion.identity;
        MonoSingleton<UnitManager>.Instance.Player.transform.localScale    = Vector3.one;
        // The player, hidden on entry, is shown again only once it sits at its new place.
        MonoSingleton<UnitManager>.Instance.Player.SetActive(true);
        Animator ani = MonoSingleton<UnitManager>.Instance.Player.GetComponent<Animator>();
        ani.SetBool("LobbyIdle", false);
        ani.Play("Idle_F", 0, 0.0f);

        MonoSingleton<EquipManager>.Instance.ResetWeaponToBack(MonoSingleton<UnitManager>.Instance.Player);

        MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_CHARACTER_INFO_SYSTEM);
    }

    void OnDisable()
    {
        // 툴팁 가리기
        UITooltip.ShowText(null);

        // 장비 창 벗어날때는 캐릭터 원상복귀
        if (DestroyManager.UnitManager == true)
        {
            // Checking the parent against the spinner target skips ReturnCharacter when the player
            // has already been moved elsewhere.
            if (MonoSingleton<UnitManager>.Instance.Player.transform.parent == _spinWithMouse.target)
                MonoSingleton<UnitManager>.Instance.ReturnCharacter();
        }
        if (DestroyManager.UIManager == true)
        {
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_INFO_VIEW);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_INFO_SYSTEM);
        }
    }

    public void ChangePositionValue(GameObject obj)
    {
        // The toggle object's name must be a number in byte range, such as "2"; any other name
        // makes byte.Parse throw.
        byte btTactics = byte.Parse(obj.name);
        // Picking the tactics already stored sends nothing; only a different value goes to the
        // server.
        if (MonoSingleton<UserInfo>.Instance.CharInfo.iTactics != btTactics)
        {
            NetBase_Request.Send(R_ID.RequestCharPosition, btTactics);
        }
    }

    public void BtnClick_Close()
    {
        // An open sell box takes the close click: the first click closes only the box, a second
        // click closes the screen.
        if (_scInven.IsOpenSellMsgBox == true)
        {
            _scInven.CloseSellMsgBox();
            return;
        }

        //===== 아이템/스킬 장착

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_SKILL) == true)
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("End_ItemSkill", SendMessageOptions.DontRequireReceiver);
        }

        SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_CHARACTER_INFO, true);
    }

    public void OnToolTip_Skill(GameObject obj)
    {
        UISkillIcon sk = obj.GetComponent<UISkillIcon>();
        if (sk != null)
        {
            UITooltip.ShowSkill(sk.Info.nSkillIndex, sk.SkillLevel, false, obj);
        }
    }

    public void OnToolTip_BaseSkill(GameObject go)
    {
        // The object's name must parse as a short skill index, and the tooltip always shows level
        // 1.
        short nIndex = short.Parse(go.name);
        UITooltip.ShowSkill(nIndex, 1, false, go);
    }
}
