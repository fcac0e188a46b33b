/*
 * Fills one chat row that announces a player gaining a mercenary or an item, lays its labels out
 * left to right, and can slide the row in as a notice. SetAlarm writes the texts and attaches
 * click handlers. It then calls SetLabelPosition, which places the labels in an order chosen by
 * the country setting and returns the total width. SetAlarm uses that width to set the slide
 * distance. Labels are addressed by fixed slots in the serialized list, so the list order in the
 * inspector must match these indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIChatGetItem : MonoBehaviour {

    [SerializeField]
    private List<UILabel> _uiLabels = new List<UILabel>();

    public void SetAlarm(MysticTower.SALARMMESSAGE msg, bool notify = false)
    {
        // Slot 0 holds the player name; if it carries a UIOpenUserName, that component gets the
        // user and DB index for later clicks.
        _uiLabels[0].text = msg.szName;

        UIOpenUserName userInfo = _uiLabels[0].GetComponent<UIOpenUserName>();
        if(userInfo != null)
        {
            userInfo.SetUserIndex(msg.UserIndex);
            userInfo.SetDBIndex(msg.DBIndex);
        }

        _uiLabels[4].text = Utility.GetGainType(msg.GainType);

        // Slot 2 shows "x" followed by the mercenary grade or the item's strengthenId; any other
        // Type leaves slots 2 and 3 as the prefab set them.
        if (msg.Type == 2)          // 용병
        {
            _uiLabels[2].text = string.Format("x{0}",tb_merc.GetMercenaryInfo(msg.Index).grade_current);
            // Slot 3 gets a UIOpenMercenary, whose SetIndex writes the name and grade color and
            // makes the label clickable.
            _uiLabels[3].gameObject.AddComponent<UIOpenMercenary>().SetIndex(msg.Index);
        }
        else if (msg.Type == 1)     // 장비
        {            
            _uiLabels[2].text = string.Format("x{0}", ItemTable.GetItemInfo(msg.Index).strengthenId);
            _uiLabels[3].gameObject.AddComponent<UIOpenItem>().SetIndex(msg.Index);
        }

		Vector3 vectorPos = SetLabelPosition();

        if (notify)
        {
            TweenPosition tween = GetComponent<TweenPosition>();
            if (tween != null)
            {
                transform.localPosition = tween.from;
                // Starting from tween.from, the row moves left by 550 when it is narrower than
                // 550, or by its width plus 20 otherwise; e.g. width 400 gives 550 and width 700
                // gives 720.
                tween.to = (vectorPos.x < 550f) ? tween.from + Vector3.left * 550f : tween.from + Vector3.left * (vectorPos.x + 20f);
                tween.ResetToBeginning();
                tween.PlayForward();
            }
        }
	}

	/// <summary>
	/// Places each label where the previous one ends, starting at x = 0 and adding 10 extra after
	/// some labels, and returns the x where the last label ends. The Eng order does not place slot
	/// 7. For a country code other than Kor or Eng, nothing moves and zero is returned.
	/// </summary>
	private Vector3 SetLabelPosition()
	{
		Vector3 vectorPos = Vector3.zero;

		if(GameSetting.CountryCode == eCountry.Kor)
		{
			_uiLabels[0].transform.localPosition = Vector3.zero;
			vectorPos.x += _uiLabels[0].width;

			_uiLabels[7].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[7].width + 10;

			_uiLabels[4].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[4].width;

			_uiLabels[5].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[5].width + 10;
						
			_uiLabels[1].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[1].width;

			_uiLabels[2].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[2].width + 10;

			_uiLabels[3].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[3].width;
			
			_uiLabels[6].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[6].width;
		}
		else if(GameSetting.CountryCode == eCountry.Eng)
		{
			_uiLabels[0].transform.localPosition = Vector3.zero;
			vectorPos.x += _uiLabels[0].width + 10;

			_uiLabels[6].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[6].width + 10;

			_uiLabels[1].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[1].width;
									
			_uiLabels[2].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[2].width + 10;

			_uiLabels[3].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[3].width + 10;

			_uiLabels[5].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[5].width + 10;
			
			_uiLabels[4].transform.localPosition = vectorPos;
			vectorPos.x += _uiLabels[4].width;
		}

		return vectorPos;
	}
}
