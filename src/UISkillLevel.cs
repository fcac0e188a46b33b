/*
 * Shows one skill level step with its label, an enabled marker and connector sprites, whose colors
 * mark whether that level is in use.
 */
using UnityEngine;

public class UISkillLevel : MonoBehaviour
{
	[SerializeField]
	private UILabel _labelLevel;
	
	[SerializeField]
	private GameObject _goEnable;

	[SerializeField]
	private UISprite _spriteUpDown;

	[SerializeField]
	private UISprite _spriteRight;

	public Color RightLineColor
	{
		set
		{
			if (_spriteRight != null)
			{
				_spriteRight.color = value;
				// Orange draws at depth 3 and any other color at 2, so an in-use line sits above
				// the others.
				_spriteRight.depth = (value == UtilityColor.DefaultOrangeColor) ? 3 : 2;
			}
		}
	}

	public bool IsRIghtLineShow
	{
		set
		{
			if (_spriteRight != null)
			{
				_spriteRight.gameObject.SetActive(value);
			}
		}
	}
	
	
	public void Set(short lev, bool isUse)
	{
		_labelLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_NO_DOT), lev);
		
		// Orange when in use, bronze when the level is above the character's level, otherwise
		// white; the in-use check comes first.
		if (isUse)
			_labelLevel.color = UtilityColor.DefaultOrangeColor;
        else if (lev > MonoSingleton<UserInfo>.Instance.CharInfo.iLevel)
            _labelLevel.color = UtilityColor.DefaultBronzeColor;
        else
			_labelLevel.color = UtilityColor.WhiteColor;

		_goEnable.SetActive(isUse);

		_spriteUpDown.color = isUse ? UtilityColor.DefaultOrangeColor : UtilityColor.BlackColor;
		_spriteUpDown.depth = isUse ? 3 : 2;

		// Set always shows the right line again, undoing an earlier IsRIghtLineShow false.
		if (_spriteRight != null)
		{
			_spriteRight.gameObject.SetActive(true);
		}
	}
}
