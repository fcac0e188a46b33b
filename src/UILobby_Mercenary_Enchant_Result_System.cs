/*
 * Fills the enchant result message panel. It switches on the success or failure part, sets the
 * level text or the bonus-rate text, and builds stat lists from before and after the enchant to
 * compare side by side.
 */
using UnityEngine;

public class UILobby_Mercenary_Enchant_Result_System : MonoBehaviour {
	[SerializeField]
	private GameObject _goSuccess;
	[SerializeField]
	private GameObject _gofailed;

	[SerializeField]
	private UIWidget _uiWidget;

	[SerializeField]
	private UILabel _uiLabelEnchant;
	[SerializeField]
	private UILabel _uiLabelBefore;
	[SerializeField]
	private UILabel _uiLabelAfter;
	[SerializeField]
	private UILabel _uiLabelFailed;

	public void ShowSuccess() {
		_goSuccess.SetActive( true );
	}

	public void ShowFailed() {
		_gofailed.SetActive( true );
	}

	/// <summary>
	/// For example, 5 gives "+5".
	/// </summary>
	public void SetEnchant( int enchant ) {
		_uiLabelEnchant.text = string.Format("+{0}",enchant);
	}

	/// <summary>
	/// Shows the new point value followed by the gain in green, so a before of 10 and a new value
	/// of 15 give "15%(+5%)" after the orange label; the color codes are written inline into the
	/// text.
	/// </summary>
	public void SetEnchantFailedPoint( int before, int enchantFailedPoint ) {
		_uiLabelFailed.text = string.Format( "{0}{1}   {2}{3}%{4}(+{5}%)", UtilityColor.DefaultOrange, TextTranslation.GetText( T_ID.WORD_ENCHANT_POINT ), UtilityColor.DefaultBeige, enchantFailedPoint, UtilityColor.Green, enchantFailedPoint - before );
	}

	/// <summary>
	/// Both mercenaries' stats are worked out again from index, level and enchant count rather than
	/// read from the structs; the before column lists plain values one per line, and the after
	/// column adds each stat's gain in green.
	/// </summary>
	public void ShowSuccessOption(MysticTower.SMERCENARY _MercBefore, MysticTower.SMERCENARY _MercAfter) {

		SCharStatus sCharBefore		= Utility.GetMercenaryStatus(_MercBefore.iMercIndex, _MercBefore.iLevel, _MercBefore.iUpCount);
		System.Text.StringBuilder builderBefore	= new System.Text.StringBuilder();
		
		builderBefore.Append(Utility.InsertComma(sCharBefore.iAtk));
		builderBefore.AppendLine();
		builderBefore.Append(Utility.InsertComma(sCharBefore.iHp));
		builderBefore.AppendLine();
		
		// APCost 및 Critical 이 int 형으로 되어 있어서 소수점 수치는 출력불가...
		builderBefore.Append(Utility.InsertComma(sCharBefore.iAP));
		builderBefore.AppendLine();
		// Crit and crit factor are stored scaled by 100 and printed with no decimals, e.g. 1520
		// becomes "15%".
		builderBefore.AppendFormat("{0:0}%", sCharBefore.iCrt * 0.01);
		builderBefore.AppendLine();
		builderBefore.AppendFormat("{0:0}%", sCharBefore.iCrtFactor * 0.01);
		
		_uiLabelBefore.text		= builderBefore.ToString();
		
		SCharStatus sCharAfter		= Utility.GetMercenaryStatus(_MercAfter.iMercIndex, _MercAfter.iLevel, _MercAfter.iUpCount);
		System.Text.StringBuilder builderAfter	= new System.Text.StringBuilder();

		// Each gain is the after value minus the before value, printed after a literal "+".
		builderAfter.AppendFormat( "{0}{1} {2}(+{3})", UtilityColor.DefaultBeige, Utility.InsertComma(sCharAfter.iAtk), UtilityColor.Green, Utility.InsertComma(sCharAfter.iAtk - sCharBefore.iAtk) );
		builderAfter.AppendLine();
		builderAfter.AppendFormat( "{0}{1} {2}(+{3})", UtilityColor.DefaultBeige, Utility.InsertComma(sCharAfter.iHp), UtilityColor.Green, Utility.InsertComma(sCharAfter.iHp - sCharBefore.iHp) );
		builderAfter.AppendLine();
		builderAfter.AppendFormat( "{0}{1} {2}(+{3})", UtilityColor.DefaultBeige, Utility.InsertComma(sCharAfter.iAP), UtilityColor.Green, Utility.InsertComma(sCharAfter.iAP - sCharBefore.iAP) );
		builderAfter.AppendLine();
		builderAfter.AppendFormat("{0}{1:0}% {2}(+{3:0})", UtilityColor.DefaultBeige, sCharAfter.iCrt * 0.01, UtilityColor.Green, (sCharAfter.iCrt - sCharBefore.iCrt) * 0.01);
		builderAfter.AppendLine();
		builderAfter.AppendFormat("{0}{1:0}% {2}(+{3:0})", UtilityColor.DefaultBeige, sCharAfter.iCrtFactor * 0.01, UtilityColor.Green, (sCharAfter.iCrtFactor - sCharBefore.iCrtFactor) * 0.01);

		_uiLabelAfter.text		= builderAfter.ToString();		
		
		// The comparison widget is only switched on after both labels are filled.
		NGUITools.SetActive( _uiWidget.gameObject, true );
	}
}
