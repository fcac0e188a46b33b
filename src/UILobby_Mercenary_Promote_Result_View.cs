/*
 * Holds the left and right grade-color effects of the promote view.
 */
using UnityEngine;

public class UILobby_Mercenary_Promote_Result_View : MonoBehaviour
{
    public EffectChangeColor _EffectLeft;
    public EffectChangeColor _EffectRight;
}
