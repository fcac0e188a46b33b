/*
 * Fills the promotion message panel: SetPromote sets the star grade, name and rarity for a
 * mercenary index, and ShowSuccess reveals the success mark.
 */
using UnityEngine;
using System.Collections;


public class UILobby_Mercenary_Promote_Result_System : MonoBehaviour
{
    [SerializeField] private GameObject _goSuccess;

    [SerializeField] private UISprite _uiSpriteBigStar;
    [SerializeField] private UILabel _uiLabelName;
	[SerializeField] private UILabel _uiLabelRarity;

	public void ShowSuccess()
	{
		_goSuccess.SetActive (true);
	}

	public void SetPromote(int merIndex)
	{
		MercenaryInfo info = tb_merc.GetMercenaryInfo (merIndex);
		if(info != null)
		{
			// Grade is padded to two digits, so grade 3 gives "img_star_03".
			_uiSpriteBigStar.spriteName = string.Format ("img_star_{0:00}", info.grade_current);
			_uiSpriteBigStar.MakePixelPerfect ();
			// The sprite is sized now and again one frame later in SpriteUpdate; started by name,
			// so it can also be stopped by name.
			StartCoroutine ("SpriteUpdate");

			MercNameInfo merName = tb_text_merc.GetMercName (merIndex);
			// The name label keeps its old text when there is no name entry.
			if (merName != null)
				_uiLabelName.text = merName.name;

			// Rarity 1 maps to RARITY_NORMAL and each higher rarity to the next text id, e.g.
			// rarity 3 gives RARITY_NORMAL + 2.
			_uiLabelRarity.text = TextTranslation.GetText (T_ID.RARITY_NORMAL + ((int)info.rarity - 1));
			_uiLabelRarity.color = UtilityColor.GetRarityColor (info.rarity);
		}
	}

    IEnumerator SpriteUpdate()
    {
        yield return null;
        _uiSpriteBigStar.MakePixelPerfect();
    }
}
