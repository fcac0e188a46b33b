/*
 * Holds the view panel's left and right effects, which the result scene tints by grade.
 */
using UnityEngine;

public class UILobby_Mercenary_Compose_Result_View : MonoBehaviour
{
	public EffectChangeColor _EffectLeft;
	public EffectChangeColor _EffectRight;
}
