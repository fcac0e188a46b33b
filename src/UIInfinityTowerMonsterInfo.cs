using UnityEngine;

// One monster kind (boss, champion or normal) of the chosen tower floor.
public class UIInfinityTowerMonsterInfo : MonoBehaviour
{
	public UILabel _uiLabelCount;
	public UILabel _uiLabelAttackType;
	public UILabel _uiLabelUseSkill;

	public void Use(bool isUse)
	{
		gameObject.SetActive(isUse);
	}

	public void SetPos(int y)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
	}
}
