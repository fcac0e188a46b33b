using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the scene objects SceneManager switches between; an Instance scene is destroyed when it
/// ends and its level is loaded again next time.
/// </summary>
public class SceneBase : MonoBehaviour
{
	public PersistenceType persType = PersistenceType.Permanent;

	public string Key { get; set; }

	public SCENE_PERSISTENCE Persistence
	{
		get { return persType == PersistenceType.Instance ? SCENE_PERSISTENCE.NONPERSIST : SCENE_PERSISTENCE.PERSIST; }
	}

	// Joins SceneManager under key; the scene stays inactive until it begins.
	protected void Register(string key, PersistenceType type)
	{
		persType = type;
		gameObject.SetActive(false);

		if (!MonoSingleton<SceneManager>.Instance.AddScene(key, this))
		{
			LogManager.LogError(key + " Add Error");
		}
	}

	public virtual void BeginScene()
	{
		gameObject.SetActive(true);
	}

	public virtual void EndScene()
	{
		gameObject.SetActive(false);
	}

	public virtual IEnumerator PreLoad()
	{
		yield break;
	}
}
