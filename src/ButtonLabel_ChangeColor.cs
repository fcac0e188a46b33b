/*
 * Tints every UILabel on this object and its children gray while the button is pressed and
 * restores them on release. Labels start gray if the UIButton is already disabled at Awake.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/ButtonLabel_ChangeColor")]
public class ButtonLabel_ChangeColor : MonoBehaviour
{
	private UIButton          _button;
	private Color					    _colorPressed = new Color(0.5f, 0.5f, 0.5f);
	private Color                     _colorNormal;
	private List< UILabel >			_label = new List< UILabel >();
	
	void Awake()
	{	
		UILabel[] labels	= transform.GetComponentsInChildren< UILabel >();
		for( int i = 0; i < labels.Length; ++i )
		{
			_label.Add( labels[ i ] );
		}

		if( _label.Count > 0 )
		{
			// One normal color, read from the first label, is restored to every label, so labels
			// that began in other colors all come back in this one.
			_colorNormal	= _label[ 0 ].color;
		}

		_button = GetComponent< UIButton >();

		if( _button && !_button.isEnabled )
		{
			SetLabelColor( true );	
		}
	}
	
	void OnPress( bool pressed )
	{
		if( _button == null )
			return;

		if( _label.Count == 0 )
			return;

		SetLabelColor( pressed );
	}

	void SetLabelColor( bool isPressed )
	{
		for( int i = 0; i < _label.Count; ++i )
		{
			_label[ i ].color	= isPressed ? _colorPressed : _colorNormal;
		}
	}
}
