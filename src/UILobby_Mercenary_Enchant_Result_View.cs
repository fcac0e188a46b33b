/*
 * Exposes the left and right effects that are colored by mercenary grade.
 */
using UnityEngine;

public class UILobby_Mercenary_Enchant_Result_View : MonoBehaviour {

	public EffectChangeColor	_EffectLeft;
	public EffectChangeColor	_EffectRight;

}
