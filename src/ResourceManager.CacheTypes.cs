/*
 * Small holders for the resource manager: an equipment object paired with its texture, a bundle
 * folder and file name pair for batch texture loads, and an atlas texture with a reference count.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;


public struct SItemCachingData
{
    public GameObject goEquip;
    public Texture2D texEquip;

    public SItemCachingData(GameObject _go, Texture2D _tex)
    {
        goEquip = _go;
        texEquip = _tex;
    }
}

public struct STexturePathInfo
{
    public string path;
    public string name;

    public STexturePathInfo(string _path, string _name)
    {
        path = _path;
        name = _name;
    }
}


public class AtlasTexture
{
	public Texture tex;
	public int refCount;

	public AtlasTexture(Texture _tex, int _ref)
	{
		tex = _tex;
		refCount = _ref;
	}
}
