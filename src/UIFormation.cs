/*
 * Shows the four formation choices as toggles with their buff texts, and requests a formation
 * change from the server. On enable it turns on the toggle of the current deck formation, fills
 * each buff label from the formation buff table, and advances the mercenary tutorial if it is
 * open. Formation numbers start at 1, while the toggle and label arrays start at 0.
 */
using UnityEngine;

public class UIFormation : MonoBehaviour 
{
    [SerializeField]
    private UIToggle[] _uiToggleFormation = null;

    [SerializeField]
    private UILabel[] _uiLabelBuffValue = null;

	void OnEnable ()
    {
        UpdateFormation();

        if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.MERCENARY))
        {
            MonoSingleton<TutorialManager>.Instance.SendMessage("Step_8_Mercenary", SendMessageOptions.DontRequireReceiver);
        }
	}

    public void UpdateFormation()
    {
        int curFormation = MonoSingleton<GameManager>.Instance.GetMercDeck().iFormation;

        _uiToggleFormation[curFormation - 1].value = true;

        UpdateFormationValue();
    }

    private void UpdateFormationValue()
    {
        // Buff values are always read at level 10, which is column 9 of each option's value row.
        int mercLev = 10;

        for (int index = 1; index <= 4; ++index)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            FormationBuffInfo formationBuffInfo = tb_formation_buff.GetFormationBuffInfo((byte)index);
            if (formationBuffInfo != null)
            {
                for(int optionIndex = 0; optionIndex < 3; ++optionIndex)
                {
                    if (optionIndex != 0)
                    {
                        sb.AppendLine();
                    }


                    short optionId = formationBuffInfo.optionID[optionIndex];
                    
                    double combatValue = 0;
                    // For percent-type effects, the table value is multiplied by the factor
                    // IsEffectPercentType returns; other effects show the raw value.
                    if(Utility.IsEffectPercentType(optionId, out combatValue) == true)
                    {
                        // The text id is 30000 plus the option id; e.g. option 5 uses text 30005.
                        sb.AppendFormat(TextTranslation.GetText(30000 + optionId), (formationBuffInfo.optionValue[optionIndex][mercLev - 1] * combatValue));
                    }
                    else
                    {
                        sb.AppendFormat(TextTranslation.GetText(30000 + optionId), formationBuffInfo.optionValue[optionIndex][mercLev - 1]);
                    }
                }                

                _uiLabelBuffValue[index - 1].text = sb.ToString();
            }
        }
    }
	
	public void ChangeFormation(GameObject go)
	{
		// The toggle object's name holds the formation number. A request is sent only when that
		// toggle is now on and its formation differs from the current one.
		int formation = int.Parse(go.name);

		if (_uiToggleFormation[formation - 1].value == false)
		{
			return;
		}

		int curFormation = MonoSingleton<GameManager>.Instance.GetMercDeck().iFormation;
		if (formation == curFormation)
		{
			return;
		}

		NetBase_Request.Send(R_ID.RequestDeckFormationChange, (byte)formation);
	}
}
