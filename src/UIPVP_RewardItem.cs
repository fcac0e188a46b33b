/*
 * Shows one reward row: rank text at a size set by the row, plus the cash reward formatted into
 * NOTE_PVP_CASH_INFO.
 */
using UnityEngine;

public class UIPVP_RewardItem : MonoBehaviour
{
    [SerializeField]
    private UILabel _labelRank;

    [SerializeField]
    private UILabel _labelReward;

    public void SetData(DuelRewardInfo info)
    {
        // MinValue 1 to 3 picks a translated text by offset from WORD_PVP_RANK_1, so MinValue 2
        // uses the T_ID just after it. Other rows show a range: plain numbers when RewardType is
        // 1, percentages otherwise.
        if (info.MinValue >= 1 && info.MinValue <= 3)
        {
			_labelRank.fontSize = 36;
			_labelRank.text = TextTranslation.GetText((T_ID)((int)T_ID.WORD_PVP_RANK_1 + info.MinValue - 1));
        }
        else
        {
            _labelRank.fontSize = 23;

            if (info.RewardType == 1)
            {
                _labelRank.text = string.Format("{0} ~ \n{1}", info.MinValue, info.MaxValue);
            }
            else
            {
				_labelRank.text = string.Format("{0}% ~ \n{1}%", info.MinValue, info.MaxValue);
            }
        }

        _labelReward.text = string.Format(TextTranslation.GetText(T_ID.NOTE_PVP_CASH_INFO), info.Reward);
    }
}
