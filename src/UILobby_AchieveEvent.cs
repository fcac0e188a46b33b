/*
 * Builds the event mission tabs, where toggle i shows the missions of category
 * MISSION_CATEGORY.EVENT + i. Awake creates one list item per active mission and names it after
 * its mission type, so later updates can find it by name. Awake also lights a tab's badge when any
 * of its missions is complete. SetMissionTab selects a tab through a coroutine that waits until
 * Awake has finished. SetUpdateMission refreshes or removes one item and recomputes its tab badge,
 * and BtnTouch_Close returns to the previous UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILobby_AchieveEvent : MonoBehaviour
{
    [SerializeField]
    private List<UIToggle> _uiToggles = new List<UIToggle>();
    [SerializeField]
    private List<UIGrid> _uiGrid = new List<UIGrid>();
    [SerializeField]
    private GameObject _goItem;

    [SerializeField]
    private GameObject _goNewIcons;
    /// <summary>
    /// Filled in Awake from the children of _goNewIcons named "0", "1" and so on, one per toggle,
    /// so badge i belongs to tab i.
    /// </summary>
    private List<GameObject> _goNewIcon = new List<GameObject>();
    [SerializeField]
    private UIScrollView _uiScroll;

    public Transform tfGetReward;
    public Transform tfBackBtn;

    private int _nSelectTab = 0;
    /// <summary>
    /// Stays true until the end of Awake; the SetMissionTab coroutine waits on it.
    /// </summary>
    private bool _bStart = true;

    void Awake()
    {
        if (_goNewIcons != null)
        {
            for (int i = 0; i < _uiToggles.Count; ++i)
            {
                _goNewIcon.Add(_goNewIcons.transform.FindChild(string.Format("{0}", i)).gameObject);
                _goNewIcon[i].SetActive(false);
            }
        }

        for (int i = 0; i < _uiToggles.Count; ++i)
        {
            // Tab index maps to category by offset; for example, tab 2 lists category EVENT + 2.
            foreach (var _mission in(MonoSingleton<MissionManager>.Instance.GetCategory(i + (int)MISSION_CATEGORY.EVENT)).Values)
            {
                if (_mission.bActive == false)
                    continue;
                // make missions
                GameObject _obj = Instantiate(_goItem) as GameObject;
                _obj.transform.parent = _uiGrid[i].transform;
                _uiGrid[i].Ascending = true;
                _obj.transform.localPosition = Vector3.zero;
                _obj.transform.localScale = Vector3.one;
                // SetUpdateMission finds this item again through FindChild using this mission-type
                // name.
                _obj.name = _mission.info.nMissionType.ToString();

                UIWindow_AchieveEvent scWindow = _obj.GetComponent<UIWindow_AchieveEvent>();
                if (scWindow != null)
                {
                    scWindow.SetAchieve(_mission);
                    // new icon
                    if (_mission.bComplete == true)
                    {
                        _goNewIcon[i].SetActive(true);
                    }
                }
            }
        }

        _bStart = false;
    }

    /// <summary>
    /// Other panels reach this through SendMessage("SetMissionTab", int), which selects this int
    /// overload.
    /// </summary>
    public void SetMissionTab(int index)
    {
        _nSelectTab = index;
        StartCoroutine(SetMissionTab());
    }

    IEnumerator SetMissionTab()
    {
        // Waits one frame at a time until Awake has cleared _bStart.
        while (_bStart)
        {
            yield return null;
        }

        // While the MISSION tutorial is open, the chosen tab is the first one whose badge is
        // active. If no badge is active, this branch selects no tab at all.
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MISSION))
        {
            for (int i = 0; i < _goNewIcon.Count; ++i)
            {
                if (_goNewIcon[i].activeSelf == true)
                {
                    _nSelectTab = i;
                    _uiToggles[_nSelectTab].value = true;
                    _uiGrid[_nSelectTab].Reposition();
                    // The child list is read one frame after Reposition.
                    yield return null;

                    int count = 0;
                    var list = _uiGrid[i].GetChildList();
                    foreach (Transform item in list)
                    {
                        UIWindow_AchieveEvent scAchieve = item.GetComponent<UIWindow_AchieveEvent>();
                        if (scAchieve.IsComplete == true)
                        {
                            tfGetReward = item;
                            _uiScroll.ResetPosition();
                            // Scrolls by the entry's position in the list; for example, a complete
                            // entry at index 3 of 12 children gives 0.25. The float casts keep
                            // this from being integer division.
                            _uiScroll.verticalScrollBar.value = (float)count / (float)list.size;
                            break;
                        }
                        ++count;
                    }
                    MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_Mission", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            }
        }
        else
        {
            _uiToggles[_nSelectTab].value = true;
            _uiGrid[_nSelectTab].Reposition();
        }
    }

    public void SetUpdateMission(int NewMissionType)
    {
        // The category is the hundreds part of the mission type; for example, 1203 gives category
        // 12 and tab 12 - EVENT.
        int nCategory = NewMissionType / 100;
        Transform tf = _uiGrid[nCategory - (int)MISSION_CATEGORY.EVENT].transform.FindChild(NewMissionType.ToString());

        UIWindow_AchieveEvent scWindow = tf != null ? tf.GetComponent<UIWindow_AchieveEvent>() : null;
        if (scWindow != null)
        {
            // An item exists only for missions Awake listed; the indexer throws if MissionManager
            // no longer holds this type.
            scWindow.SetAchieve(MonoSingleton<MissionManager>.Instance.GetCategory(nCategory)[NewMissionType]);
            if (scWindow.isActive() != true)
            {
                Destroy(_uiGrid[nCategory - (int)MISSION_CATEGORY.EVENT].transform.FindChild(NewMissionType.ToString()).gameObject);
            }

        }

        // The tab badge is reset and then turned back on if any mission in the category is
        // complete, whether or not it is active.
        _goNewIcon[nCategory - (int)MISSION_CATEGORY.EVENT].SetActive(false);
        foreach (CAchieveEvent item in MonoSingleton<MissionManager>.Instance.GetCategory(nCategory).Values)
        {
            if (item.bComplete == true)
            {
                _goNewIcon[nCategory - (int)MISSION_CATEGORY.EVENT].SetActive(true);
            }
        }
        // Unity's Destroy takes effect at the end of the frame, so the grid is repositioned a
        // frame later, after a removed item is gone.
        StartCoroutine(UpdateGrid(nCategory - (int)MISSION_CATEGORY.EVENT));
    }

    IEnumerator UpdateGrid(int index)
    {
        yield return null;
        _uiGrid[index].Reposition();
    }

    public void BtnTouch_Close()
    {
        // During the MERC_UP or ITEM_UP tutorial, the achievement panel is removed from the return
        // path and the lobby is opened explicitly instead of using ReturnUI.
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERC_UP) ||
            MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.ITEM_UP))
        {
            MonoSingleton<UIManager>.Instance.ReturnDelUI(G_ID.LOBBY_ACHIEVEMENT, G_ID.LOBBY);
            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY);
        }
        else
        {
            MonoSingleton<UIManager>.Instance.ReturnUI(G_ID.LOBBY_ACHIEVEMENT);
        }

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_ACHIEVEMENT, true);
        MonoSingleton<UIManager>.Instance.CheckForceOpenUI();
    }
}
