/*
 * Zeroes the Animator's ActionType and SkillType parameters on every enable and on each AttackEnd
 * call, but only when a controller is assigned.
 */
using UnityEngine;

public class CreateState : MonoBehaviour
{
	Animator _anim;

	void Awake()
	{
		_anim = gameObject.GetComponent<Animator>();
	}

	void OnDestroy()
	{
		_anim = null;
	}

	void OnEnable()
	{
		AttackEnd();
	}

	public void AttackEnd()
	{
		if (_anim.runtimeAnimatorController != null)
		{
			_anim.SetInteger("ActionType", 0);
			_anim.SetInteger("SkillType", 0);
		}
	}
}
