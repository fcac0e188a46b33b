/*
 * Once, in Awake, fills this object's UILabel with the translated format for _strKey, with _nValue
 * inserted as {0}.
 */
using UnityEngine;

public class UITranslation_Int : MonoBehaviour
{
    [SerializeField]
    private string _strKey;
    [SerializeField]
    private int _nValue;

	void Awake ()
    {
		UILabel label = GetComponent<UILabel>();
		if ( label != null )
		{
			T_ID target = (T_ID)System.Enum.Parse(typeof(T_ID), _strKey);
			label.text = string.Format(TextTranslation.GetText(target), _nValue);
		}
	}
}
