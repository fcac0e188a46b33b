/*
 * On wake, loads the texture at path and fileName into this object's UITexture; without one,
 * nothing loads.
 */
using UnityEngine;
/// <summary>
/// Texture_AssetBundle.
/// </summary>
public class UITexture_AssetBundle : MonoBehaviour
{
	public bool	isPerfect = false;
	public string path = string.Empty;
	public string fileName = string.Empty;

	void Awake()
	{
		UITexture ut = null;
		ut = GetComponent<UITexture>();
		if( ut != null )
			MonoSingleton<ResourceManager>.Instance.Load_Texture( path, fileName, ut,isPerfect );
	}
}
