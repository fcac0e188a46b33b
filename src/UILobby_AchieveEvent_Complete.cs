/*
 * Drives the mission-complete popup. Each enable starts the forced MISSION tutorial if it has not
 * been played yet. SetCompleteMission writes the note for a mission key and remembers its
 * category, and BtnTouch_Mission uses that category to open either the day quest panel or an
 * achievement tab, then closes this popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILobby_AchieveEvent_Complete : MonoBehaviour
{
    [SerializeField]
    private UILabel _uiLabelNote;

    public Transform tfMissionBtn;
    /// <summary>
    /// Set by SetCompleteMission and read by BtnTouch_Mission; it is 0 until the first call.
    /// </summary>
    int nCategory;

    private void Awake()
    {
        _uiLabelNote.text = string.Empty;
    }

    private void OnEnable()
    {
        if (MonoSingleton<TutorialManager>.Instance.IsPlayForceTutorial(TUTORIAL_ID.MISSION) == false)
        {
            MonoSingleton<TutorialManager>.Instance.OpenForceTutorial(TUTORIAL_ID.MISSION);
        }
    }

    public void SetCompleteMission(int key, int count)
    {
        // The key's hundreds part is the category; for example, key 1203 gives 12.
        nCategory = key / 100;
        Dictionary<int, CAchieveEvent> dic = MonoSingleton<MissionManager>.Instance.GetCategory(nCategory);

        // An unknown key leaves the label as it was, which is empty after Awake or the previous
        // note.
        if (dic.ContainsKey(key))
        {
            // A count of 0 uses the note with only the mission name; otherwise the second note
            // also receives count as its {1} argument.
            if (count == 0)
                _uiLabelNote.text = string.Format(TextTranslation.GetText(T_ID.WORD_MISSION_COMPLETE_NOTE),
                                                            TextTranslation.GetText((T_ID)dic[key].info.nName_Id));
            else
                _uiLabelNote.text = string.Format(TextTranslation.GetText(T_ID.WORD_MISSION_COMPLETE_NOTE2),
                                                            TextTranslation.GetText((T_ID)dic[key].info.nName_Id), count);
        }
    }

    public void BtnTouch_Mission()
    {
        // While the MISSION tutorial is open, the achievement panel always opens on tab 0,
        // whatever the category.
        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MISSION))
        {
            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_ACHIEVEMENT).SendMessage("SetMissionTab", 0, SendMessageOptions.DontRequireReceiver);
            MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_ACHIEVEMENT_COMPLETE_SYSTEM, true);
            MonoSingleton<UIManager>.Instance.CloseAllUI(G_ID.LOBBY_ACHIEVEMENT);
        }
        else
        {
            if (nCategory == (int)MISSION_CATEGORY.DAY || nCategory == (int)MISSION_CATEGORY.WEEK || nCategory == (int)MISSION_CATEGORY.SEASON)
            {
                // Day, week and season missions go to the day quest panel on tab nCategory - 1.
                MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_DAYQUEST).SendMessage("SetMissionTab", nCategory-1, SendMessageOptions.DontRequireReceiver);
                MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_ACHIEVEMENT_COMPLETE_SYSTEM, true);
                MonoSingleton<UIManager>.Instance.CloseAllUI(G_ID.LOBBY_DAYQUEST);
            }
            else
            {
                // The tab is nCategory - EVENT, which is the inverse of UILobby_AchieveEvent's tab
                // i = EVENT + i mapping.
                MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOBBY_ACHIEVEMENT).SendMessage("SetMissionTab", nCategory-(int)MISSION_CATEGORY.EVENT, SendMessageOptions.DontRequireReceiver);
                MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_ACHIEVEMENT_COMPLETE_SYSTEM, true);
                MonoSingleton<UIManager>.Instance.CloseAllUI(G_ID.LOBBY_ACHIEVEMENT);
            }
            
        }
    }

    public void BtnTouch_Close()
    {
        MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOBBY_ACHIEVEMENT_COMPLETE_SYSTEM, true);
        MonoSingleton<UIManager>.Instance.CheckForceOpenUI();
    }
}
