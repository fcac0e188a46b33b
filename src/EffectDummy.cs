using UnityEngine;

/// <summary>
/// Attach points on a unit's model that effects, tracers and the name bar hang from.
/// </summary>
public class EffectDummy : MonoBehaviour
{
	public GameObject DmTop = null;
	public GameObject DmCenter = null;
	public GameObject DmWeapon = null;
}
