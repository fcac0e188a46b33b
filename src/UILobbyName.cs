/*
 * Writes the translated level text, a space, then the name into one label. SetPlayer also hides
 * the rank sprite, while SetMercenary sets the rank sprite to the given name and resizes it to its
 * pixel size.
 */
using UnityEngine;
using System.Text;

public class UILobbyName : MonoBehaviour
{
	[SerializeField]
	private UILabel _uiLabelCharacterName;
	[SerializeField]
	private UISprite _uiSpriteRank;
	
    public void SetPlayer(string _name, string level)
    {
        NGUITools.SetActive(this._uiSpriteRank.gameObject, false);
		StringBuilder sb = new StringBuilder();
		sb.Append(string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), level));
		sb.Append(" ");
		sb.Append(_name);
		_uiLabelCharacterName.text = sb.ToString();
    }
	
	public void SetMercenary(string _name, string _rank, string level, string _enchant )
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), level));
		sb.Append(" ");
		sb.Append(_name);
		_uiLabelCharacterName.text = sb.ToString();
		// SetMercenary does not reactivate the rank sprite, so after a SetPlayer call it stays
		// hidden.
		_uiSpriteRank.spriteName = _rank;
		_uiSpriteRank.MakePixelPerfect();
	}
}
