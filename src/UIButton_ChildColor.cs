/*
 * Grays this object's widgets and their child widgets while the UIButton is pressed, and restores
 * each widget's own color on release or when the press drags off. Original colors are captured in
 * Awake before any disabled-state graying, so a restore returns the authored color.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/UIButton_ChildColor")]
public class UIButton_ChildColor : MonoBehaviour
{	
	struct ChildItemInfo
	{
		public UIWidget	child;
		public Color	normalColor;
	}

	private UIButton						_button;
	private List< ChildItemInfo >    	_itemList = new List< ChildItemInfo >();

	void Awake()
	{		
		_button = GetComponent< UIButton >();

		// Without a UIButton the list stays empty, so OnPress and OnDragOut do nothing.
		if( _button == null )
			return;

		bool enable	= _button.isEnabled;

		UIWidget[] widgets = transform.GetComponentsInChildren< UIWidget >();
		for( int i = 0; i < widgets.Length; ++i )
		{
			ChildItemInfo item;
			item.child		= widgets[ i ];
			item.normalColor	= widgets[ i ].color;
			
			if (!enable)
			{
				widgets[ i ].color = Color.gray;
			}

			_itemList.Add( item );
		}
	}

	
	void OnPress( bool pressed )
	{
		if( _button == null || _itemList.Count == 0 )
			return;
		
		for( int i = 0; i < _itemList.Count; ++i )
		{
			_itemList[ i ].child.color	= pressed ? Color.gray : _itemList[i].normalColor;
		}
	}

	void OnDragOut()
	{
		if( _button == null || _itemList.Count == 0 )
			return;
		
		for( int i = 0; i < _itemList.Count; ++i )
		{
			_itemList[ i ].child.color	= _itemList[i].normalColor;
		}
	}
}
