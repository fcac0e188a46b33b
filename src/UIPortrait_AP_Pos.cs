/*
 * Holds a small portrait slot made of a sprite and an AP number label. Callers toggle the
 * portrait's visibility, change its sprite name and set the AP value. Both references are cleared
 * when the object is destroyed.
 */
using UnityEngine;

public class UIPortrait_AP_Pos : MonoBehaviour 
{
	[SerializeField]
	private UISprite _uiSpritePortrait = null;
	[SerializeField]
	private UILabel _uiLabelState = null;

    private void OnDestroy()
    {
        _uiSpritePortrait = null;
        _uiLabelState = null;
    }
    
    public void SetPortraitEnable( bool protraitEnable )
    {
		NGUITools.SetActive(_uiSpritePortrait.gameObject, protraitEnable);
	}

	public void SetPortrait ( string spriteName )
	{
		_uiSpritePortrait.spriteName = spriteName;
	}
	
	public void SetAp ( int ap )
	{
		_uiLabelState.text = ap.ToString();
	}
}
