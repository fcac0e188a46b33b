/*
 * Shows the new maximum level in a label through SetMaxLevel, and reveals a success object when
 * ShowSuccess is called, which the result scene does after its delay.
 */
using System.Text;
using UnityEngine;

public class UILobby_Mercenary_LimitOff_Result_System : MonoBehaviour
{
	[SerializeField]
	private GameObject _goSuccess;

	[SerializeField]
	private UILabel _uiLabelLimitOff;

	private void Start()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine(TextTranslation.GetText(T_ID.WORD_ATTACK));
		stringBuilder.AppendLine(TextTranslation.GetText(T_ID.WORD_DEFENCE));
		stringBuilder.AppendLine(TextTranslation.GetText(T_ID.WORD_VITALITY));
		stringBuilder.Append(TextTranslation.GetText(T_ID.WORD_ACTIVE_POINT));
	}

	public void ShowSuccess()
	{
		_goSuccess.SetActive(true);
	}

	public void SetMaxLevel(int enchant)
	{
		_uiLabelLimitOff.text = enchant.ToString();
	}
}
