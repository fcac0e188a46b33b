/*
 * Gives each MonoBehaviour type T one shared instance. Instance returns the cached one, or else
 * finds one in the scene, or else creates a GameObject named after T. OnDestroy reports the type
 * to DestroyManager and clears the cache.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T _instance = null;
	public static T Instance
	{
	    get
		{
		    if (_instance == null)
			{
		        _instance = FindObjectOfType(typeof (T)) as T;
		        if (_instance == null)
				{
		            _instance = new GameObject(typeof (T).Name, typeof (T)).GetComponent<T>();
		        }
		    }
		
		    return _instance;
		}
	}

	static public bool IsCreate
	{
		get
		{
			_instance = FindObjectOfType(typeof (T)) as T;
			if( _instance != null )
				return true;
			else
				return false;
		}
	}

	public virtual void OnDestroy()
	{
		if( _instance != null )
		{
			DestroyManager.SetDestroy(_instance.GetType());
			_instance = null;
		}
	}
}
