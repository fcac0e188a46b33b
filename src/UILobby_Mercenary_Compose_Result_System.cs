/*
 * Fills and shows the success card for the new mercenary: star sprite from its grade, name, rarity
 * text and rarity colour. ShowSuccessOption does nothing when the key is not in HaveMercenary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MysticTower;

public class UILobby_Mercenary_Compose_Result_System : MonoBehaviour
{
	[SerializeField]
	private GameObject _goSuccess;
	[SerializeField]
	private UISprite _uiSpriteStar;
	[SerializeField]
	private UILabel _uiLabelName;
	[SerializeField]
	private UILabel _uiLabelRarity;

	public void ShowSuccess()
	{
		_goSuccess.SetActive(true);
	}

	public void ShowSuccessOption(byte MercByte)
	{
		if(MonoSingleton<UserInfo>.Instance.HaveMercenary.ContainsKey(MercByte))
		{
			SMERCENARY _HaveMerc = MonoSingleton<UserInfo>.Instance.HaveMercenary[MercByte];

			MercenaryInfo mercenaryInfo = tb_merc.GetMercenaryInfo(_HaveMerc.iMercIndex);
			MercNameInfo mercNameInfo = tb_text_merc.GetMercName(_HaveMerc.iMercIndex);
			 
			// For example, grade 5 gives "img_star_05".
			_uiSpriteStar.spriteName = string.Format("img_star_{0:00}", mercenaryInfo.grade_current);
			_uiSpriteStar.MakePixelPerfect();
			// SpriteUpdate runs MakePixelPerfect again one frame later.
			StartCoroutine("SpriteUpdate");
			_uiLabelName.text = mercNameInfo.name;
			// Rarity 1 maps to QUALITY1_TEXT, rarity 2 to the next id, and so on.
			_uiLabelRarity.text = TextTranslation.GetText(T_ID.QUALITY1_TEXT+((int)mercenaryInfo.rarity - 1));
			_uiLabelRarity.color = UtilityColor.GetRarityColor(mercenaryInfo.rarity);
		}
	}

	IEnumerator SpriteUpdate()
	{
		yield return null;
		_uiSpriteStar.MakePixelPerfect();
	}
}
