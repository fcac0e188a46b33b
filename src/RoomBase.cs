/*
 * Prepares a stage room when it loads. It registers the room with StageManager if that manager
 * exists, and puts the terrain's mesh collider on the "T4MObj" layer. On Start it removes every
 * Animator object in the scene named "previewT4M".
 */
using UnityEngine;
using System.Collections;

public class RoomBase : MonoBehaviour 
{
	void Awake()
	{
		if( MonoSingleton<StageManager>.IsCreate )
		{
			MonoSingleton<StageManager>.Instance.AddRoom( transform );
		}

		Transform tfTerrain = transform.Find( "Terrain" );
		// The layer is only set when a child named "Terrain" exists and has a MeshCollider
		// somewhere below it.
		GameObject goTerrain = ( tfTerrain != null ? tfTerrain.gameObject : null );
		if( goTerrain != null )
		{
			MeshCollider meshCollider = goTerrain.GetComponentInChildren<MeshCollider>();
			if( meshCollider != null )
			{
				meshCollider.gameObject.layer = LayerMask.NameToLayer( "T4MObj" );
			}
		}
	}

	// 에디터..
	IEnumerator Start()
	{
		Animator[] objs = ( FindObjectsOfType( typeof( Animator ) ) as Animator[] );
		foreach( Animator go in objs )
		{
			if( go.name == "previewT4M" )
			{
				// The hide flags are cleared before DestroyImmediate removes the whole GameObject.
				go.hideFlags = HideFlags.None;
				DestroyImmediate( go.gameObject );
			}
		}
		
		yield return true;
	}
}
