using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 다이렉션 카메라 레퍼런스를 위한 컴포넌트
/// 자식 개수만큼.
/// </summary>
public class Direct_CameraDummy : MonoBehaviour 
{
	/// <summary>
	/// Filled at runtime from the child objects.
	/// </summary>
	[HideInInspector]
	public List<GameObject> goList = new List <GameObject>();
	
	void Awake()
	{
		// A child is added only if it is named by its index ("0", "1", ...). A missing name leaves
		// a gap and shifts the later entries down.
		for(int i=0; i < transform.childCount; ++i)
		{
			Transform child = transform.FindChild(i.ToString());
			if(child != null)
				goList.Add(child.gameObject);
		}
	}
}
