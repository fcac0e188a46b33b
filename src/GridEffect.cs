/*
 * Keeps a grid tile mesh 0.01 above its unit, following tfUnit every frame while active. The mesh
 * and its texture tiling are scaled by the unit's tile size.
 */
using UnityEngine;

public class GridEffect : MonoBehaviour
{
	public Transform tfUnit = null;		// y값 위치 잡기 위해 소멸 체크
	
	[SerializeField] 
	private MeshRenderer gridRenderer;	// 타일매쉬

	public void SetDefaultScale()
	{
		transform.localScale = Vector3.one * 1.2f;
	}

	public void SetScale(int tileSize)
	{
		// For example, tileSize 2 gives scale 2.4 and repeats the texture twice each way.
		transform.localScale = Vector3.one * 1.2f * tileSize;
		gridRenderer.material.mainTextureScale = Vector2.one * tileSize;
	}

	public void SetDefaultPosition()
	{
		if (tfUnit != null)
		{
			Vector3 v3Pos = tfUnit.position;
			v3Pos.y = v3Pos.y + 0.01f;
			transform.position = v3Pos;
		}
	}

	void Update()
	{
		if (gameObject.activeSelf && tfUnit != null)
		{
			Vector3 v3Pos = tfUnit.position;
			v3Pos.y = v3Pos.y + 0.01f;
			transform.position = v3Pos;
		}
	}
}
