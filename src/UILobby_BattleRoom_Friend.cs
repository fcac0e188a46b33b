/*
 * Fills a grid with selectable helper entries each time the battle-room friend panel is enabled.
 * Entries are kept per friend user index and reused, and entries for friends no longer listed are
 * destroyed. A mercenary-help entry is added as well when the user has one. After sorting, an
 * entry is preselected. The start button passes the stored helper index to the battle-room info
 * panel and closes this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using MysticTower;

public class UILobby_BattleRoom_Friend : MonoBehaviour
{
    [SerializeField]
    UIGrid _uiGrid;
    [SerializeField]
    GameObject _goPrefab;

    public Transform tfBaseFriend;                 // 임시.
    public Transform tfOKBtn;

    UIWindow_SelectFriend _uiHelpMerc;                  // 용병의 도움요청.
    UIWindow_SelectFriend _scSelectUI;                  // 현재 선택된 UI.
    Dictionary<int, UIWindow_SelectFriend> _uiWindowFriends = new Dictionary<int, UIWindow_SelectFriend>();


    /// <summary>
    /// Keeps at most one entry selected by unselecting the previous one first; setting the same
    /// entry again also unselects it before storing it.
    /// </summary>
    public UIWindow_SelectFriend SelectUI { set { if (_scSelectUI != null) _scSelectUI.UnSelect(); _scSelectUI = value; } }

    void OnEnable()
    {
        var u = MonoSingleton<UserInfo>.Instance;
        // Collects the user indexes drawn in this pass so that stale entries can be pruned below.
        var shown = new HashSet<int>();

        // 친구 도움을 그리자.
        foreach (var f in u.FriendAll.Values)
        {
            if (f.iFriendType == 1 || f.iFriendType == 2)
            {
                UIWindow_SelectFriend ui = null;
                shown.Add(f.iUserIndex);

                if (!_uiWindowFriends.ContainsKey(f.iUserIndex))
                {
                    var go = NGUITools.AddChild(_uiGrid.gameObject, _goPrefab);
                    ui = go.GetComponent<UIWindow_SelectFriend>();
                    ui.Friend = f;
                    _uiWindowFriends.Add(f.iUserIndex, ui);
                }
                else
                {
                    ui = _uiWindowFriends[f.iUserIndex];
                    ui.UpdateUI();
                }

                // Restores the helper choice kept in TempStorage by selecting its entry.
                if(MonoSingleton<TempStorage>.Instance.SelectHelpFriend == f.iUserIndex)
                {
                    ui.BtnClick_Select();
                }
            }
        }

        // Iterates over a copy of the keys because removing from the dictionary while enumerating
        // its Keys would throw.
        foreach (var key in new List<int>(_uiWindowFriends.Keys))
        {
            if (shown.Contains(key)) continue;
            NGUITools.Destroy(_uiWindowFriends[key].gameObject);
            _uiWindowFriends.Remove(key);
        }

        // The mercenary entry is made once per component and is not in the dictionary, so the
        // pruning above never destroys it.
        if (_uiHelpMerc == null && u.IsMercHelp)
        {
            var go = NGUITools.AddChild(_uiGrid.gameObject, _goPrefab);
            _uiHelpMerc = go.GetComponent<UIWindow_SelectFriend>();
            _uiHelpMerc.SetHelpMerc();
        }

        // 정렬.
        _uiGrid.Ascending = false;
        _uiGrid.Reposition();

        // 임시로 첫번째 것을 선택한다.
        tfBaseFriend = _uiGrid.GetChild(0);

        // Selects the first child only when nothing is selected and the grid returned a child.
        if (_scSelectUI == null && tfBaseFriend != null)
            tfBaseFriend.SendMessage("BtnClick_Select", SendMessageOptions.DontRequireReceiver);

        // 첫 도움요청 메시지 팝업.
        if (!MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.SUMMON))
        {
            MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.SUMMON);
        }
    }

    /// <summary>
    /// Clearing the selection here lets the next OnEnable preselect an entry again.
    /// </summary>
    void OnDisable()
    {
        if (_scSelectUI != null)
        {
            _scSelectUI.UnSelect();
            _scSelectUI = null;
        }
    }

    #region BTN EVENT METHOD.

    public void BtnClick_BattleStart()
    {
        var ui = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();
        ui.RequestBattleStart(MonoSingleton<TempStorage>.Instance.SelectHelpFriend);

        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLEROOM_FRIEND, true);
        // Advances the summon tutorial step only while that tutorial is open.
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.SUMMON))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_3_1_Summon", SendMessageOptions.DontRequireReceiver);

        }
    }

    public void BtnClick_Cancle()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_BATTLEROOM_FRIEND, false);
    }

    #endregion
}
