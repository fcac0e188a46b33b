// Stand-in for the toolkit's example scripts (Spin, SpinWithMouse, LookAtTarget) and the MeleeWeaponTrail asset; no rendering.
using UnityEngine;

public class Spin : MonoBehaviour
{
	public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);
	protected void Update() { transform.rotation = transform.rotation * Quaternion.Euler(rotationsPerSecond * (Time.deltaTime * 360f)); }
}

/// <summary>
/// Has no drag handling here, unlike NGUI's SpinWithMouse, which turns the target as the mouse
/// drags.
/// </summary>
public class SpinWithMouse : MonoBehaviour
{
	public Transform target;
}

public class LookAtTarget : MonoBehaviour
{
	public Transform target;
	public float speed = 8f;
	protected void LateUpdate()
	{
		if (target == null) return;
		Vector3 dir = target.position - transform.position;
		if (dir.magnitude > 0.001f) transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), Mathf.Clamp01(speed * Time.deltaTime));
	}
}

public class MeleeWeaponTrail : MonoBehaviour
{
	public bool Emit { get; set; }
	public void CreateTrail() { Emit = true; }
	public void DestoryTrail() { Emit = false; }
}
