/*
 * Holds the loading panel's two text labels for other code to fill.
 */
using UnityEngine;

public class UILoading : MonoBehaviour
{
	public UILabel uiLabelLoadingText;
	public UILabel uiLabelLoadingText2;
}
