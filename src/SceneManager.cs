/*
 * Registers scene objects by key and switches between them. ChangeScene runs a coroutine that
 * shows the loading panel, additively loads an unregistered level and waits until its key is added
 * through AddScene, then ends the old scene (deleting it unless persistent), begins and preloads
 * the new one, and hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : MonoSingleton<SceneManager> 
{
	SceneBase						_scCurrScene;
	SceneBase 						_scPrevScene;
	string							_strLoadingScene;
	Dictionary<string, SceneBase>	_dicScene = new Dictionary<string, SceneBase>();

	public SceneBase GetCurrentScene()
	{
		return _scCurrScene;
	}

	public bool AddScene(string key, SceneBase scene)
	{
		if (_dicScene.ContainsKey(key) || scene == null) return false;

		scene.transform.parent = transform;
		scene.Key = key;
		_dicScene.Add(key, scene);

		// The first registered scene becomes current immediately.
		if (_dicScene.Count == 1) ChangeScene(key);
		return true;
	}

	public void ChangeScene(string sceneName)
	{
		// Requests for the current scene, or for a scene already being switched to, are ignored.
		if (_scCurrScene != null && _scCurrScene.Key == sceneName) return;
		if (_strLoadingScene == sceneName) return;

		_strLoadingScene = sceneName;
		StartCoroutine(ChangeSceneCoroutine(sceneName));
	}

	IEnumerator ChangeSceneCoroutine(string sceneName)
	{
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING, null);

		if (!_dicScene.ContainsKey(sceneName))
		{
			AsyncOperation result = Application.LoadLevelAdditiveAsync(sceneName);

			while (!result.isDone)
			{
				yield return null;
			}

			// The level can finish loading before its scene object registers its key, so this
			// polls each frame; a key that never registers keeps it waiting indefinitely.
			while (!_dicScene.ContainsKey(sceneName))
			{
				yield return null;
			}
		}

		// 조정
		_scPrevScene = _scCurrScene;
		_scCurrScene = _dicScene[sceneName];
		// Cleared only if no newer request has replaced the pending name meanwhile.
		if (_strLoadingScene == sceneName) _strLoadingScene = null;

		if (_scPrevScene != null)
		{
			_scPrevScene.EndScene();

			if (_scPrevScene.Persistence == SCENE_PERSISTENCE.NONPERSIST)
			{
				DeleteScene(_scPrevScene);
			}
		}
		
		_scCurrScene.BeginScene();
		
		yield return StartCoroutine(_scCurrScene.PreLoad());
		
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING, false);
	}

	void DeleteScene(SceneBase scene)
	{
		_dicScene.Remove(scene.Key);
		GameObject.Destroy(scene.gameObject);
		scene = null;
	}
}
