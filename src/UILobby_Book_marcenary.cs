/*
 * Shows the mercenary book across four tabs. Awake turns on the "new" badges for the mercenaries
 * in UserInfo.MercenaryBookNew and builds tab 0. Other tabs are built the first time they are
 * touched. Within a tab, mercenaries that share a groupLimitOff share one UIBook_Merc entry.
 * OnDisable hides the badges and empties the new list.
 */
using UnityEngine;
using System.Collections.Generic;

// - 용병 도감

public class UILobby_Book_marcenary : MonoBehaviour
{
    /// <summary>
    /// For normal types, the tab index is job - 1; every other type goes to the last tab, index 3.
    /// _tfParent and _uiSpriteNew are indexed the same way.
    /// </summary>
    private const int MAX_TAB_COUNT = 4;
    [SerializeField]
    private GameObject _goBook_Marc;
    [SerializeField]
    private Transform[] _tfParent;
    [SerializeField]
    private UISprite[] _uiSpriteNew;

    /// <summary>
    /// One dictionary per tab, keyed by groupLimitOff, holding that tab's entries.
    /// </summary>
    Dictionary<int, UIBook_Merc>[] _dicBook = new Dictionary<int, UIBook_Merc>[MAX_TAB_COUNT];

    void Awake()
    {
        for (int i = 0; i < MAX_TAB_COUNT; i++)
        {
            _dicBook[i] = new Dictionary<int, UIBook_Merc>();
        }

        // 아이콘 표시..
        for (int i = 0; i < MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Count; ++i)
        {
            int mercIndex = MonoSingleton<UserInfo>.Instance.MercenaryBookNew[i];
            MercenaryInfo scInfo = tb_merc.GetMercenaryInfo(mercIndex);
            if (scInfo != null)
            {
                if (scInfo.type == (byte)MERC_TYPE.NORMAL_COMPOSITION)  // 일반에 해당하는것
                {
                    // For example, a normal mercenary with job 2 lights badge index 1.
                    NGUITools.SetActive(_uiSpriteNew[scInfo.job - 1].gameObject, true);
                }
                else  // 히어로에 해당하는것
                {
                    NGUITools.SetActive(_uiSpriteNew[MAX_TAB_COUNT - 1].gameObject, true);
                }
            }
        }
        TabLoad(0);
    }

    void OnDisable()
    {
        for (int i = 0; i < _uiSpriteNew.Length; ++i)
        {
            if (_uiSpriteNew[i] != null)
            {
                NGUITools.SetActive(_uiSpriteNew[i].gameObject, false);
            }
        }
        // Emptying the list on disable means these mercenaries do not count as new again.
        MonoSingleton<UserInfo>.Instance.MercenaryBookNew.Clear();
    }

    public void BtnTouchTab(GameObject obj)
    {
        // The tab number is parsed from the touched button's object name; a name that is not an
        // integer throws FormatException.
        TabLoad(int.Parse(obj.name));
    }

    private void TabLoad(int tabIdx)
    {
        // A tab that already has children was built earlier, so it is not filled twice.
        if (_tfParent[tabIdx].childCount > 0)
        {
            return; 
        }

        foreach (var item in tb_merc.GetDictionary.Values)
        {
            MercenaryInfo scInfo = item as MercenaryInfo;
            if (scInfo != null)
            {
                if (scInfo.index == 0)  // 무시
                {
                    continue;
                }

                int nTabIdx = scInfo.job - 1;
                if (scInfo.type != (byte)MERC_TYPE.NORMAL_COMPOSITION) // 히어로 
                {
                    nTabIdx = MAX_TAB_COUNT - 1;
                }

                if (tabIdx != nTabIdx) // 해당 용병이 현재 탭에 해당하는 것이 아니면 무시
                {
                    continue;
                }

                    UIBook_Merc scMerc = null;
                // The first mercenary of a group creates a child named after the group and is set
                // with SetMerc; later members of that group are added to it with AddMerc. For
                // example, two mercenaries with groupLimitOff 50 give a single entry.
                if (_dicBook[nTabIdx].TryGetValue(scInfo.groupLimitOff, out scMerc)) // 있으면
                {
                    scMerc.AddMerc(scInfo);
                }
                else
                {
                    GameObject obj = NGUITools.AddChild(_tfParent[nTabIdx].gameObject, _goBook_Marc);
                    if (obj == null)
                    {
                        continue;
                    }
                    obj.name = scInfo.groupLimitOff.ToString();
                    scMerc = obj.GetComponent<UIBook_Merc>();
                    if (scMerc == null)
                    {
                        continue;
                    }
                    _dicBook[nTabIdx].Add(scInfo.groupLimitOff, scMerc);
                    scMerc.SetMerc(scInfo);
                }
            }
        }

    }
    public void BtnTouch_Exit()
    {
        // "ReturnBack" goes to the components on this object; the book panel is then closed.
        SendMessage("ReturnBack", SendMessageOptions.DontRequireReceiver);
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_MERCENARY_BOOK, true);
    }
}
