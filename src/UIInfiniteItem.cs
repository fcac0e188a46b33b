using UnityEngine;

// The reward of the chosen tower floor.
public class UIInfiniteItem : MonoBehaviour
{
	[SerializeField] UISprite _uiSpriteReward;
	[SerializeField] UILabel _uiLabelAmount;

	public void SetInfo(StageTowerInfo info)
	{
		_uiSpriteReward.spriteName = info.reward_type_img;
		_uiLabelAmount.text = string.Format("x{0}", Utility.InsertComma(info.reward_amount));
	}
}
