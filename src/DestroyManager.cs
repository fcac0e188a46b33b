/*
 * Holds one static flag per manager type, each starting true; SetDestroy clears the flag for a
 * given type and Reset restores all five.
 */
using System;

public class DestroyManager
{
    static public bool UIManager   = true;
    static public bool GameManager = true;
    static public bool ResourceManager = true;
    static public bool UnitManager = true;
    static public bool SceneManager = true;

    /// <summary>
    /// Matches by exact Type, so a subclass, an unlisted type or null changes no flag.
    /// </summary>
    static public void SetDestroy( Type type )
    {
        if ( type == typeof( global::UIManager ) )
        {
            UIManager = false;
        }else if ( type == typeof( global::GameManager ) )
        {
            GameManager = false;
        }else if ( type == typeof( global::ResourceManager ) )
        {
            ResourceManager = false;
        }else if ( type == typeof( global::UnitManager ) )
        {
            UnitManager = false;
        }else if ( type == typeof( global::SceneManager ) )
        {
            SceneManager = false;
        }
    }

    /// <summary>
    /// The only way a cleared flag becomes true again.
    /// </summary>
    static public void Reset()
    {
        UIManager   = true;
        GameManager = true;
        ResourceManager = true;
        UnitManager = true;
        SceneManager = true;
    }
}
