/*
 * On the first enable, collects the child toggles into slots by their names, each of which must be
 * 1 to 4. On every enable it turns on the toggle of the current deck formation.
 */
using UnityEngine;

public class UIFormation_Toggle_Update : MonoBehaviour {

    private bool bStart = false;
    private UIToggle[] _toggles = new UIToggle[4];

    private void OnEnable()
    {
        if (bStart == false)
        {
            bStart = true;

            UIToggle[] toggles = transform.GetComponentsInChildren<UIToggle>();
            
            foreach(UIToggle toggle in toggles)
            {
                _toggles[int.Parse(toggle.name) - 1] = toggle;
            }
        }

        _toggles[MonoSingleton<GameManager>.Instance.GetMercDeck().iFormation - 1].value = true;
    }
}
