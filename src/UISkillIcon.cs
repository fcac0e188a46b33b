/*
 * Shows one skill's icon, state and level for the local character, and forwards clicks to a caller
 * object. SetSkill stores the skill info and lets CheckIconState set the state, overlay and border
 * from the character's level and learned skills. It then picks the icon by whether the skill is in
 * use and writes the level text. Click_Icon passes this icon to the caller's Click_Icon method
 * when a caller was given.
 */
using UnityEngine;

public class UISkillIcon : MonoBehaviour
{
	[SerializeField]
	private UISprite _spriteIcon;

	[SerializeField]
	private UISprite _spriteDisable;

	[SerializeField]
	private UISprite _spriteBorder;

	[SerializeField]
	private UILabel _labelLevel;

	private GameObject _goCall;
	
	[HideInInspector]
	public IconState State;

	[HideInInspector]
	public PlayerConditionInfo Info;

	[HideInInspector]
	public byte SkillLevel;

	/// <summary>
	/// Set by CheckIconState: eNone is unlearned but within level, eLearn is learned, eUse is
	/// learned with iUsePosx above 0, and eLevelLimit is unlearned and above the character's level.
	/// </summary>
	public enum IconState
	{
		eNone = 0,
		eLearn,
		eUse,
		eLevelLimit
	};

	public void SetSkill(PlayerConditionInfo info, GameObject call = null)
	{
		_goCall = call;
		Info = info;
		CheckIconState();

		_spriteIcon.spriteName = Utility.GetSkillIconName(info.nSkillIndex, (State == IconState.eUse));
		
		MysticTower.SCHARSKILL skillData;
		if (MonoSingleton<UserInfo>.Instance.CharSkills.TryGetValue(Info.nSkillIndex, out skillData))
		{
			SkillLevel = skillData.iSkillLevel;
		}
		else
		{
			SkillLevel = 0;
		}
		
		// Level 5 shows the max text instead of a number; an unlearned skill shows level 0.
		if (SkillLevel == 5)
		{
			_labelLevel.text = TextTranslation.GetText(T_ID.WORD_MAX);
		}
		else
		{
			_labelLevel.text = string.Format(TextTranslation.GetText(T_ID.WORD_LEVEL_ENG), SkillLevel);
		}
	}

	private void CheckIconState()
	{
		// Default look is a black half-transparent overlay and a white border; the branches below
		// hide the overlay or recolor it.
		State = IconState.eNone;
		
		_spriteDisable.gameObject.SetActive(true);
		_spriteDisable.color = UtilityColor.BlackColor;
		_spriteDisable.alpha = 0.5f;

		_spriteBorder.color = UtilityColor.WhiteColor;

		// A learned skill looks the same whether or not the character meets its learn level; only
		// an unlearned skill under the level limit gets the red overlay.
		if (MonoSingleton<UserInfo>.Instance.CharInfo.iLevel < Info.nLearnLev)
		{
			// 레벨 제한에 걸리는 스킬 이라도 학습되어 있으면
			MysticTower.SCHARSKILL skillData;
			if (MonoSingleton<UserInfo>.Instance.CharSkills.TryGetValue(Info.nSkillIndex, out skillData))
			{
				_spriteDisable.gameObject.SetActive(false);
				State = IconState.eLearn;

				if (skillData.iUsePosx > 0)
				{
					State = IconState.eUse;
					_spriteBorder.color = UtilityColor.DefaultOrangeColor;
				}
			}
			else
			{
				State = IconState.eLevelLimit;
				
				_spriteDisable.gameObject.SetActive(true);
				_spriteDisable.color = UtilityColor.RedColor;
				_spriteDisable.alpha = 0.5f;
			}
		}
		else
		{
			// 현재 학습된 스킬 검색
			MysticTower.SCHARSKILL skillData;
			if (MonoSingleton<UserInfo>.Instance.CharSkills.TryGetValue(Info.nSkillIndex, out skillData))
			{
				_spriteDisable.gameObject.SetActive(false);
                State = IconState.eLearn;
				
				if (skillData.iUsePosx > 0)
				{
					State = IconState.eUse;
					_spriteBorder.color = UtilityColor.DefaultOrangeColor;
				}
			}
		}
	}

	public void Click_Icon()
	{
		if (_goCall != null)
		{
			_goCall.SendMessage("Click_Icon", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
