/*
 * Static helpers that set a shader or shader properties on a GameObject's Renderer, plus a
 * converter from 0–255 channel values to a Color; the single-object setters do nothing when no
 * Renderer is attached.
 */
using UnityEngine;

public class ShaderUtility {

    /// <summary>
    /// Divides each channel by 255 to reach Unity's 0–1 range, so 128 gives about 0.502.
    /// </summary>
    public static Color NewHSV(float r, float g, float b, float a)
    {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// Returns true only when a Renderer exists and Shader.Find locates the named shader; otherwise
    /// the material is left unchanged.
    /// </summary>
    public static bool SetShader(GameObject _Des, string name)
    {
        Renderer _Ren = _Des.GetComponent<Renderer>();
       if (_Ren != null)
       {
           Shader _Shader = Shader.Find(name);
           if (_Shader != null)
           {
               // Reading material gives this renderer its own material instance, so other objects
               // sharing the original material keep their shader.
               _Ren.material.shader = _Shader;
               return true;
           }
       }
        return false;
    }

    public static void SetShaderPropertyColor(GameObject _Des, string Property, Color _Color)
    {
        Renderer _Ren = _Des.GetComponent<Renderer>();
        if (_Ren != null)
        {
            _Ren.material.SetColor(Property, _Color);
        }
    }

    public static void SetShaderPropertyFloat(GameObject _Des, string Property, float num )
    {
        Renderer _Ren = _Des.GetComponent<Renderer>();
        if (_Ren != null)
        {
            _Ren.material.SetFloat(Property, num);
        } 
    }

    public static void SetShaderPropertyOutline(GameObject _Des, Color _Color)
    {
        Renderer _Ren = _Des.GetComponent<Renderer>();
        if (_Ren != null)
        {
            _Ren.material.SetColor("_OutLineColor", _Color);
        }
    }
	
	public static void SetShaderSetting<T>(GameObject goParent) where T : Component
	{
		 // Passing true includes components on inactive children.
		 var meshs = goParent.GetComponentsInChildren<T>(true);
		
		foreach (var mesh in meshs)
		          {
		
						foreach (var matieral in mesh.renderer.sharedMaterials)
		            	{
		                	// Looks each shader up again by its own name and reassigns it on the
		                	// shared material, so every object using that material is affected.
		                	Shader shader1 = Shader.Find(matieral.shader.name.ToString());
		                	matieral.shader = shader1;
		            	}
			  }
	}
}
