/*
 * Shows one grade row: the grade's name, and either a fixed first-place text for grade 0 or its
 * point range split over two lines.
 */
using UnityEngine;

public class UIPVP_GradeItem : MonoBehaviour
{
    [SerializeField]
    private UILabel _labelRank;

    [SerializeField]
    private UILabel _labelPoint;

    public void SetData(DuelGradeInfo info)
    {
        _labelRank.text = info.name.ToString();

        if ( 0 == info.grade )
        {
			_labelPoint.text = TextTranslation.GetText(T_ID.WORD_PVP_1ST);
        }
        else
        {
            _labelPoint.text = string.Format("{0} ~ \n{1}", info.minPoint, info.maxPoint);
        } 
    }
}
