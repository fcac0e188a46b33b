/*
 * Fills the PvP reward list panel once, on Awake. Each DuelRewardTable entry keyed 1 to 13 and
 * each DuelGradeTable entry keyed 0 to 7 is passed by SendMessage("SetData") to the child, under
 * the item or grade parent, whose name equals the key. Missing keys or children are skipped
 * silently. Enabling and closing the panel advance the battle tutorial, and ChangeGradeTab
 * switches to the second tab.
 */
using UnityEngine;

public class UILobby_PVP_RewardtList : MonoBehaviour
{
    [SerializeField]
    private Transform _tfItemParent;

    [SerializeField]
    private Transform _tfGradeParent;

    [SerializeField]
    private UIToggle[] _uiToggle;

    public Transform tfCloseBox;

    readonly int MAX_ITEM_COUNT = 13;
    readonly int MAX_GRADE_COUNT = 7;

    void Awake()
    {
        // The as-cast yields null if the table manager returns another type, and in that case the
        // reward rows are left unset.
        DuelRewardTable table = MonoSingleton<TableManager>.Instance.GetTable(TableType.DuelRewardTable) as DuelRewardTable;
        if (table != null)
        {
            for (int i = 1; i <= MAX_ITEM_COUNT; ++i)
            {
                DuelRewardInfo info;
                if (table.GetDictionary.TryGetValue(i, out info) == true)
                {
                    // Child transforms must be named with the bare key, such as "7", to receive
                    // their row.
                    Transform child = _tfItemParent.FindChild(i.ToString());

                    if (child)
                    {
                        child.SendMessage("SetData", info, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }

        // The bound is inclusive, so grade keys 0 through 7 are tried.
        for (short i = 0; i <= MAX_GRADE_COUNT; ++i)
        {
            DuelGradeInfo info;
            if (DuelGradeTable.GetDictionary.TryGetValue(i, out info) == true)
            {
                Transform child = _tfGradeParent.FindChild(i.ToString());
                
                if (child)
                {
                    child.SendMessage("SetData", info, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    void OnEnable()
    {
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.BATTLE))
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_9_Battle", SendMessageOptions.DontRequireReceiver);
    }

    public void BtnTouch_Exit()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLE_PVP_REWARDLIST, true);

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.BATTLE))
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_12_Battle", SendMessageOptions.DontRequireReceiver);
    }

    public void ChangeGradeTab()
    {
        // Turns the first toggle off and the second on, making _uiToggle[1] the active tab.
        _uiToggle[0].value = false;
        _uiToggle[1].value = true;
    }
}
