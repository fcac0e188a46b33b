/*
 * Sets the UILabel on this object to the translation of the T_ID member named by _strKey. It does
 * so in Awake, and again in Start if the object was active at Awake.
 */
using UnityEngine;

public class UITranslation : MonoBehaviour
{
	private bool isActive = false;

	[SerializeField]
	private string _strKey;

    private void Awake()
    {
		isActive = gameObject.activeInHierarchy;
		SetChangeText();
	}

	private void Start ()
	{
		if ( isActive )
		{
			SetChangeText();
		}
	}
	
	private void SetChangeText ()
	{
		UILabel label = GetComponent<UILabel>();
		if ( label != null )
		{
			try
			{
				// Enum.Parse throws for a name that is not a T_ID member. The empty finally does
				// not catch, so the exception propagates.
				T_ID next = (T_ID)System.Enum.Parse(typeof(T_ID), _strKey);
				label.text = TextTranslation.GetText(next);
			}
			finally
			{
			}
		}
	}
}
