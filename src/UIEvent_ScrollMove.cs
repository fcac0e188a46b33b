/*
 * Eases a scroll bar toward a target value each frame with a spring lerp, and disables itself once
 * the bar is within 0.03 of the target. Begin sets a new target and re-enables it.
 */
using UnityEngine;

public class UIEvent_ScrollMove : MonoBehaviour
{
	[SerializeField]
	private UIScrollBar _uiScrollBar = null;

	public float target		= 0;
	public float strength	= 5;

	void Awake()
	{
		if (_uiScrollBar == null)
		{
			_uiScrollBar = GetComponent<UIScrollBar>();
		}
	}

	void Update()
	{
		AdvanceTowardsPosition();
	}

	void AdvanceTowardsPosition()
	{
		float delta     = RealTime.deltaTime;
		float current   = NGUIMath.SpringLerp(_uiScrollBar.value, target, strength, delta);

		// A spring lerp only approaches the target, so a close value snaps to it; e.g. target 1
		// with value 0.98 becomes 1.
		if (Mathf.Abs(current - target) < 0.03f)
		{
			current = target;
			_uiScrollBar.value = current;
			enabled = false;
			return;
		}

		_uiScrollBar.value = current;
	}

	public void Begin(float Pos, float strength = 10f)
	{
		target  = Pos;
		enabled = true;
	}
}
