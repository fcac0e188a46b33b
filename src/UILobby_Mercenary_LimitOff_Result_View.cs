/*
 * Holds the left and right effects that the result scene tints by mercenary grade.
 */
using UnityEngine;

public class UILobby_Mercenary_LimitOff_Result_View : MonoBehaviour
{
	public EffectChangeColor _EffectLeft;

	public EffectChangeColor _EffectRight;
}
