/*
 * Shows the level gained as "+N" text.
 */
using UnityEngine;

public class UILobby_Mercenary_RandomLevelUp_Result_System : MonoBehaviour
{
    [SerializeField] private UILabel _uiLabel;

    public void SetLevel(int level)
    {
        _uiLabel.text = string.Format("+{0}", level);
    }
}
