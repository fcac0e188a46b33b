/*
 * Records the color of each widget on this object and its children, and grays them all at Awake
 * when the BoxCollider is disabled, keeping the captured colors in _itemList.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/UIToggle_ChildColor")]
public class UIToggle_ChildColor : MonoBehaviour
{	
	struct ChildItemInfo
	{
		public UIWidget	child;
		public Color	normalColor;
	}
	
	private BoxCollider						_collider;
	private List< ChildItemInfo >    	_itemList = new List< ChildItemInfo >();
	
	void Awake()
	{		
		_collider = GetComponent< BoxCollider >();

		// Without a BoxCollider no widgets are recorded or grayed.
		if( _collider == null )
			return;

		bool enable	= _collider.enabled;
		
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
}
