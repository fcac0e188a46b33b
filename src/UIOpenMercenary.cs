/*
 * Makes a label show a mercenary's name and grade color. When clicked outside the battle scene, it
 * opens the character preview for that mercenary. SetIndex sets the name and the color separately,
 * and skips each one whose table lookup returns null.
 */
using UnityEngine;

public class UIOpenMercenary : MonoBehaviour 
{
    private int _mercIndex = 0;

    public void SetIndex(int _index)
    {
        _mercIndex = _index;

        MercNameInfo mercName = tb_text_merc.GetMercName(_index);
        if(mercName != null)
        {
            GetComponent<UILabel>().text = mercName.name;
        }

        MercenaryInfo mercInfo = tb_merc.GetMercenaryInfo(_index);
        if (mercInfo != null)
        {
            GetComponent<UILabel>().color = UtilityColor.GetGradeColor(mercInfo.grade_current);
        }
    }

    void OnClick()
    {
        SceneBase curScene = MonoSingleton<SceneManager>.Instance.GetCurrentScene();
        // Clicks do nothing when there is no current scene or during battle.
        if (curScene == null || curScene.name == "BattleScene")
        {
            return;
        }

        UICharacter_Preview uiMercInfo = MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.CHARACTER_PREVIEW, null).GetComponent<UICharacter_Preview>();
        if(uiMercInfo != null)
        {
            uiMercInfo.SetMercenary(_mercIndex);
        }
    }
}
