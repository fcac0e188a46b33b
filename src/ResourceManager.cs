/*
 * Loads assets from .assetbundle files under GameSetting.DefaultDataPath, or from Resources, and
 * caches them in per-kind dictionaries keyed by file or object name. Loader coroutines share
 * _ResourceCheck_Name as a per-name lock: each waits while its name is listed, adds it, loads,
 * then removes it. Batch loaders start many such coroutines and poll shared counters that per-item
 * callbacks or the controller loader increment, finishing only when every item has reported. The
 * GetResource methods read the caches afterwards to instantiate prefabs or return textures, some
 * falling back to Resources.Load on a miss. The Remove methods drop cache entries and then force
 * garbage collection and unload unused assets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Singleton that loads and caches fonts, atlases, textures, prefabs, equipment, effects and
/// animation controllers, keyed by file or object name rather than full path.
/// </summary>
public class ResourceManager : MonoSingleton<ResourceManager>
{
	/// <summary>
	/// Set only by Load_AssetBundle_Font and null until that load succeeds.
	/// </summary>
	public Font 								gameFont;


	/// <summary>
	/// The controller counter is only ever incremented. The texture and object counters are zeroed
	/// at the start of each batch that uses them.
	/// </summary>
	int 										_nControllerLoadCount;
	int											_nTextureLoadCount;
	int											_nGameObjectLoadCount;
	
	/// <summary>
	/// Values may be null, since several loaders store a failed or mistyped load under its name.
	/// The getters treat a present null entry differently from a missing key.
	/// </summary>
	[HideInInspector]public Dictionary<string , GameObject> 			ResourceCaching_GameObject = new Dictionary<string , GameObject>();
	[HideInInspector]public Dictionary<string , GameObject> 			ResourceCaching_Equip = new Dictionary<string , GameObject>();
	[HideInInspector]public Dictionary<string , GameObject> 			ResourceCaching_Effect = new Dictionary<string , GameObject>();
	[HideInInspector]public Dictionary<string , Texture2D>				ResourceCaching_Texture = new Dictionary<string, Texture2D>();
	[HideInInspector]public Dictionary<string , RuntimeAnimatorController> ResourceCaching_Controller = new Dictionary<string, RuntimeAnimatorController>();
	/// <summary>
	/// Names currently being loaded. Every loader waits while its name is here, so the same key is
	/// never fetched twice at once and the later caller reads the cache.
	/// </summary>
	[HideInInspector]public List<string>								_ResourceCheck_Name = new List<string>();

	/// <summary>
	/// Unlike the other caches, this one keeps a refCount per atlas, which cache hits increment.
	/// Nothing here decrements it.
	/// </summary>
	public Dictionary<string, AtlasTexture>								atlasTexture = new Dictionary<string, AtlasTexture>();
	#region Init
	void Awake()
	{
		// Reparents under the manager root only when it exists, so the singleton can also live at
		// scene root.
		if (GameManager.Instance.ManagerBase != null)
			transform.parent = GameManager.Instance.ManagerBase.transform;
	}

	/// <summary>
	/// Loads the font once. If the bundle file is missing, gameFont stays null and the call returns
	/// silently.
	/// </summary>
	public IEnumerator Load_AssetBundle_Font()
	{		
		if (gameFont == null)
		{	
			var fullPath = string.Format("{0}/fonts/basefont.assetbundle", GameSetting.DefaultDataPath);		
			if (System.IO.File.Exists(fullPath))
			{
				fullPath = "file://" + fullPath;
				using (WWW www = new WWW(fullPath))
				{
					// Yielding the WWW suspends the coroutine until the download finishes.
					yield return (WWW)www;
					if (www.error != null || www.isDone == false)
					{
						LogManager.LogError("[Load_AssetBundle_Font] {0} - {1}", fullPath, www.error);
					}
					else
					{
						try
						{
							// The cast uses as, so a bundle whose main asset is not a Font leaves
							// gameFont null, and the next call tries again.
							gameFont = www.assetBundle.mainAsset as Font;
							// Unload(false) frees the bundle but keeps loaded assets, so the font
							// reference stays usable.
							www.assetBundle.Unload(false);
							www.Dispose();
						}
						catch (System.Exception e)
						{
							LogManager.LogError("[Load_AssetBundle_Font] {0} - {1}", fullPath, e.Message);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fire-and-forget wrapper. The caller cannot tell when the atlas texture has been applied.
	/// </summary>
	public void Load_AtlasTexture(string atlasName, UIAtlas atlas)
	{
		StartCoroutine(Load_AssetBundle_AtlasTexture(atlasName, atlas));
	}

	public IEnumerator Load_AssetBundle_AtlasTexture(string atlasName, UIAtlas atlas)
	{
		Texture tex = null;
		// Waits out an in-flight load of the same atlas so it is not added to the dictionary
		// twice.
		while(_ResourceCheck_Name.Contains(atlasName))
		{
			yield return null;
		}

		if(!atlasTexture.ContainsKey(atlasName))
		{
			_ResourceCheck_Name.Add(atlasName);
			// For example, atlas "common" resolves to DefaultDataPath/atlas/common.assetbundle.
			var fullPath = string.Format("{0}/atlas/{1}.assetbundle", GameSetting.DefaultDataPath, atlasName);		
			if (System.IO.File.Exists(fullPath))
			{
				fullPath = "file://" + fullPath;
				using (WWW www = new WWW(fullPath))
				{
					yield return (WWW)www;
					if (www.error != null || www.isDone == false)
					{
						LogManager.LogError("[Load_AssetBundle_AtlasTexture] {0} - {1}", atlasName, www.error);
					}
					else
					{
						try
						{
							tex = www.assetBundle.mainAsset as Texture;
							// New entries start with refCount 0, and each later request for the
							// same atlas increments it.
							atlasTexture.Add(atlasName, new AtlasTexture(tex, 0));
							www.assetBundle.Unload(false);
							www.Dispose();
						}
						catch (System.Exception e)
						{
							LogManager.LogError("[Load_AssetBundle_AtlasTexture] {0} - {1}", atlasName, e.Message);
						}
					}
				}
			}
			// Released even when the file is missing or loading failed, so waiters continue. They
			// then find no entry and start their own attempt.
			_ResourceCheck_Name.Remove(atlasName);
		}
		else
		{
			// On a cache hit the shared texture is reused and its count goes up by one, so the
			// second request leaves it at 1 and the third at 2.
			AtlasTexture atTex = atlasTexture[atlasName];
			atTex.refCount ++;
			tex = atTex.tex;
		}

		// On any failure tex stays null, and the atlas keeps its current material texture.
		if(atlas != null && tex != null)
		{
			atlas.spriteMaterial.mainTexture = tex;
		}
	}

	/// <summary>
	/// Caches a prefab from a bundle, only in AssetBundle load mode. The callback fires in every
	/// case, including failure, cache hits and other modes, so counters in batch loads always
	/// advance.
	/// </summary>
	public IEnumerator Load_AssetBundle_GameObject(string path, string fileName, Action callback = null)
	{
		while(_ResourceCheck_Name.Contains(fileName))
		{
			yield return null;
		}
		
		// The second Contains check repeats the wait loop's condition. It only matters if code is
		// inserted between the loop and this line.
		if(!ResourceCaching_GameObject.ContainsKey(fileName) && !_ResourceCheck_Name.Contains(fileName) && GameSetting.ResourceLoadType == LoadType.AssetBundle)
		{
			_ResourceCheck_Name.Add(fileName);
			var fullPath = string.Format("file://{0}/{1}{2}.assetbundle", GameSetting.DefaultDataPath, path, fileName);
			using (WWW www = new WWW(fullPath))
			{
				yield return (WWW)www;
				if (www.error == null && www.isDone)
				{
					// A bundle whose main asset is not a GameObject caches null under this name,
					// and GetResource_GameObject then returns null for it.
					ResourceCaching_GameObject.Add(fileName, www.assetBundle.mainAsset as GameObject);
					www.assetBundle.Unload(false);
					www.Dispose();
				}
			}
			_ResourceCheck_Name.Remove(fileName);
		}

		if(callback != null)
		{
			// Runs after the lock is released, so a callback that requests the same name finds no
			// lock.
			callback();
		}
	}

	/// <summary>
	/// Same pattern as the prefab loader but fills the equipment cache and has no callback.
	/// </summary>
	public IEnumerator Load_AssetBundle_Equip(string path, string fileName)
	{
		while(_ResourceCheck_Name.Contains(fileName))
		{
			yield return null;
		}
		
		if(!ResourceCaching_Equip.ContainsKey(fileName) && !_ResourceCheck_Name.Contains(fileName) && GameSetting.ResourceLoadType == LoadType.AssetBundle)
		{
			_ResourceCheck_Name.Add(fileName);
			var fullPath = string.Format("file://{0}/{1}{2}.assetbundle", GameSetting.DefaultDataPath, path, fileName);
			using (WWW www = new WWW(fullPath))
			{
				yield return (WWW)www;
				if (www.error == null && www.isDone)
				{
					ResourceCaching_Equip.Add(fileName, www.assetBundle.mainAsset as GameObject);
					www.assetBundle.Unload(false);
					www.Dispose();
				}
			}
			_ResourceCheck_Name.Remove(fileName);
		}
	}

	public void Load_Texture(string path, string fileName, UITexture texture2D, bool Perfect = false)
	{
		StartCoroutine(Load_AssetBundle_Texture(path, fileName, texture2D, Perfect));
	}

	public void Load_FB_Texture (string id , UITexture texture2D = null)
	{		
		StartCoroutine(Load_FB_Texture_Coroutine(id, texture2D));
	}
	
	/// <summary>
	/// Fetches a profile picture from the Facebook Graph API by user id and caches it under the id
	/// itself, sharing the texture cache with file names.
	/// </summary>
	public IEnumerator Load_FB_Texture_Coroutine(string id , UITexture texture2D)
	{
		while(_ResourceCheck_Name.Contains(id))
		{
			yield return null;
		}

		if(!ResourceCaching_Texture.ContainsKey(id) && !_ResourceCheck_Name.Contains(id))
		{
			_ResourceCheck_Name.Add(id);
			using (WWW www = new WWW("http://graph.facebook.com/" + id + "/picture"))
			{
				yield return (WWW)www;
				if (www.error == null && www.isDone)
				{
					// Assigned straight from the download here. Later hits go through
					// GetResource_Texture2D, which also renames the texture to the id.
					ResourceCaching_Texture.Add(id, www.texture);
					if(texture2D != null)
						texture2D.mainTexture = www.texture;					
					www.Dispose();
				}
			}
			// On a network error nothing is cached, so the next request retries.
			_ResourceCheck_Name.Remove(id);
		}
		else
		{
			// Cache hit path. The empty path only matters if the id is missing from the cache, and
			// then Resources.Load is tried with the bare id.
			if(texture2D != null)
				texture2D.mainTexture = GetResource_Texture2D(string.Empty, id);
		}
	}
	
	/// <summary>
	/// Tries the bundle file first and falls back to Resources when it is absent. Perfect resizes
	/// the widget to the texture's native size.
	/// </summary>
	public IEnumerator Load_AssetBundle_Texture(string path, string fileName, UITexture texture2D, bool Perfect = false)
	{
		while(_ResourceCheck_Name.Contains(fileName))
		{
			yield return null;
		}
		
		// Unlike the prefab loader, there is no load-type check, so textures always try bundles
		// first.
		if(!ResourceCaching_Texture.ContainsKey(fileName))
		{
			// No second lock check is needed, because the wait loop has just found the name free
			// and nothing yields in between.
			_ResourceCheck_Name.Add(fileName);
			var fullPath = string.Format("{0}/{1}{2}.assetbundle", GameSetting.DefaultDataPath, path, fileName);		
			if (System.IO.File.Exists(fullPath))
			{
				fullPath = "file://" + fullPath;
				using (WWW www = new WWW(fullPath))
				{
					yield return (WWW)www;
					if (www.error != null || www.isDone == false)
					{
						LogManager.LogError("[Load_AssetBundle_Texture] {0} - {1}", fullPath, www.error);
					}
					else
					{
						try
						{
							Texture2D texture = www.assetBundle.mainAsset as Texture2D;
							ResourceCaching_Texture.Add(fileName, texture);
							if(texture2D != null)
							{
								texture2D.mainTexture = texture;
								if(Perfect)
									texture2D.MakePixelPerfect();
							}
							www.assetBundle.Unload(false);
							www.Dispose();
						}
						catch (System.Exception e)
						{
							LogManager.LogError("[Load_AssetBundle_Texture] {0} - {1}", fullPath, e.Message);
						}					
					}
				}
			}
			else
			{
				// The Resources path is path plus fileName with no extension, so "texture/" and
				// "open1" load "texture/open1".
				Texture2D tx = Resources.Load(path + fileName) as Texture2D;
				// Caches the result even when Resources.Load returns null. The null stays cached
				// and later lookups of this name log an error instead of reloading.
				ResourceCaching_Texture.Add(fileName, tx);
				if(texture2D != null)
				{
					texture2D.mainTexture = tx;
					if(Perfect)
						texture2D.MakePixelPerfect();
				}
			}
			_ResourceCheck_Name.Remove(fileName);
		}
		else
		{
			if(texture2D != null)
			{
				// A cache hit goes through GetResource_Texture2D, which logs and returns null for
				// a cached null entry and otherwise renames the texture to the key.
				texture2D.mainTexture = GetResource_Texture2D(path, fileName);
				if(Perfect)
					texture2D.MakePixelPerfect();
			}
		}
	}
	
	/// <summary>
	/// Callback overload used by the batch loaders. The callback runs on success, failure and cache
	/// hits alike.
	/// </summary>
	public IEnumerator Load_AssetBundle_Texture(string path, string fileName, Action callback = null)
	{
		while(_ResourceCheck_Name.Contains(fileName))
		{
			yield return null;
		}
		
		if(!ResourceCaching_Texture.ContainsKey(fileName))
		{
			_ResourceCheck_Name.Add(fileName);
			var fullPath = string.Format("{0}/{1}{2}.assetbundle", GameSetting.DefaultDataPath, path, fileName);		
			if (System.IO.File.Exists(fullPath))
			{
				fullPath = "file://" + fullPath;
				using (WWW www = new WWW(fullPath))
				{
					yield return (WWW)www;
					if (www.error != null || www.isDone == false)
					{
						LogManager.LogError("[Load_AssetBundle_Texture] {0} - {1}", fullPath, www.error);
					}
					else
					{
						try
						{
							Texture2D texture = www.assetBundle.mainAsset as Texture2D;
							ResourceCaching_Texture.Add(fileName, texture);
							www.assetBundle.Unload(false);
							www.Dispose();
						}
						catch (System.Exception e)
						{
							LogManager.LogError("[Load_AssetBundle_Texture] {0} - {1}", fullPath, e.Message);
						}					
					}
				}
			}
			else
			{
				// Same Resources fallback as the UITexture overload, including caching a null
				// result.
				Texture2D tx = Resources.Load(path + fileName) as Texture2D;
				ResourceCaching_Texture.Add(fileName, tx);
			}
			_ResourceCheck_Name.Remove(fileName);
		}
		
		if(callback != null)
		{
			callback();
		}
	}	

	/// <summary>
	/// Resets the shared counter, then waits until every texture callback has fired. Running two
	/// batch loads at once corrupts the count.
	/// </summary>
	public IEnumerator Load_AssetBundle_TextureList(List<STexturePathInfo> pathlist)
	{
		// Zeroed before the loop, because StartCoroutine runs each loader synchronously up to its
		// first yield. A cache hit therefore increments the counter during the loop itself.
		_nTextureLoadCount = 0;

		for (int i=0; i<pathlist.Count; i++) 
		{
			STexturePathInfo info = pathlist[i];
			// All items start at once, and the per-name lock makes duplicates wait and then hit
			// the cache.
			StartCoroutine(Load_AssetBundle_Texture(info.path, info.name, LoadTextureCallBack));
		}
		
		// Duplicate entries still each invoke the callback once, so the count still reaches
		// pathlist.Count.
		while(_nTextureLoadCount != pathlist.Count)
		{
			yield return null;
		}
	}
	
	public IEnumerator Load_AssetBundle_Controller(string fileName)
	{
		while(_ResourceCheck_Name.Contains(fileName))
		{
			yield return null;
		}
		
		if(!ResourceCaching_Controller.ContainsKey(fileName) && !_ResourceCheck_Name.Contains(fileName) && GameSetting.AnimationControllerType == LoadType.AssetBundle)
		{
			_ResourceCheck_Name.Add(fileName);
			// Controllers always come from character/controller/ under the data path.
			var fullPath = string.Format("file://{0}/{1}{2}.assetbundle", GameSetting.DefaultDataPath, "character/controller/", fileName);	
			using (WWW www = new WWW(fullPath))
			{
				yield return (WWW)www;
				if (www.error == null && www.isDone)
				{
					ResourceCaching_Controller.Add(fileName, www.assetBundle.mainAsset as RuntimeAnimatorController);
					www.assetBundle.Unload(false);
					www.Dispose();
				}
			}
			_ResourceCheck_Name.Remove(fileName);
		}
		// Counted even when skipped or failed, so Load_AssetBundle_AllController's wait always
		// ends.
		_nControllerLoadCount ++;
	}

	public IEnumerator Load_AssetBundle_AllController()
	{
		// Expects two controllers, one per sex value 1 and 2, for each WeaponType other than none
		// and shield, so 14 means seven such weapon types. Changing the enum requires updating
		// this number or the wait never ends.
		int nMaxCount = 14;

		// Already at 14 means a previous call finished, so nothing reloads. The counter is never
		// reset.
		if(_nControllerLoadCount != nMaxCount)
		{
			foreach (WeaponType type in System.Enum.GetValues(typeof(WeaponType)))
			{
				if(type == WeaponType.none) continue;
				if(type == WeaponType.shield) continue;
				
				// Names come from Utility.GetAnimationControllerName with sex 1 and 2. The same
				// names are the keys GetResourceCaching_Controller reads.
				StartCoroutine(Load_AssetBundle_Controller(Utility.GetAnimationControllerName(type, 1)));
				StartCoroutine(Load_AssetBundle_Controller(Utility.GetAnimationControllerName(type, 2)));
			}
			
			while(_nControllerLoadCount != nMaxCount)
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// Loads one prefab and one texture per monster id, named model_NN from the texture index. For
	/// example, model "orc" with texture 3 becomes "orc_03".
	/// </summary>
	public IEnumerator Load_AssetBundle_Monster(List<int> list)
	{
		// Shares _nTextureLoadCount with Load_AssetBundle_TextureList, and both counters are
		// zeroed before any loader starts.
		_nGameObjectLoadCount = 0;
		_nTextureLoadCount = 0;
		
		for (int i=0; i<list.Count; i++) 
		{
			// A duplicate id starts its own pair of loads, which wait on the name lock, hit the
			// cache, and still report through their callbacks.
			MonsterInfo monsterInfo = tb_mob.GetMonsterInfo(list[i]);
			if(monsterInfo != null)
			{
				StartCoroutine(Load_AssetBundle_GameObject("monster/prefab/", monsterInfo.model, LoadGameObjectCallBack));
				StartCoroutine(Load_AssetBundle_Texture("monster/texture/", string.Format("{0}_{1:00}", monsterInfo.model, monsterInfo.texture), LoadTextureCallBack));
			}
			else
			{
				_nGameObjectLoadCount ++;
				_nTextureLoadCount ++;
			}
		}
		
		// Ids with no MonsterInfo start no loads, so they are counted directly and this loop
		// still exits.
		while(_nGameObjectLoadCount != list.Count || _nTextureLoadCount != list.Count)
		{
			yield return null;
		}
	}
	
	/// <summary>
	/// Passed as the callback to per-item loaders. It runs once per finished item, whether the item
	/// loaded, failed or was already cached.
	/// </summary>
	void LoadGameObjectCallBack()
	{
		_nGameObjectLoadCount ++;
	}
	
	void LoadTextureCallBack()
	{
		_nTextureLoadCount ++;
	}
	#endregion

	#region Resource		
	
	/// <summary>
	/// "-" marks an effect slot with no effect. Recursively caches every sub-effect referenced by
	/// the EffectProperty lists.
	/// </summary>
	public void EffectResource_PreLoad(string path, string name)
	{
		if(name == "-") return;
		
		if(!ResourceCaching_Effect.ContainsKey(name))
		{
			// The root effect comes from Resources and is keyed by name. A missing prefab is not
			// cached, so a later call retries.
			GameObject tempEffect = Resources.Load(path + name) as GameObject;
			if(tempEffect == null)
				return;
			
			ResourceCaching_Effect.Add(name, tempEffect);
			
			EffectProperty effectPro = tempEffect.GetComponent<EffectProperty>();
			if(effectPro != null)
			{
				if(effectPro.Casting)
				{
					// Referenced sub-effects are cached as the objects themselves without any
					// loading, and their own EffectProperty lists are not followed.
					foreach(EffectData effectData in effectPro.CastingList)
						EffectResource_PreLoad(effectData.goEffect);
				}
				
				if(effectPro.Charging)
				{
					foreach(EffectData effectData in effectPro.ChargingList)
						EffectResource_PreLoad(effectData.goEffect);
				}
				
				if(effectPro.Action)
				{
					foreach(EffectData effectData in effectPro.ActionList)
						EffectResource_PreLoad(effectData.goEffect);
				}
				
				if(effectPro.IsExistFire)
				{
					foreach(FireCombo effectData in effectPro.FireList)
						EffectResource_PreLoad(effectData.goEffect);
				}
				
				// BombList is walked without a flag check, unlike the other lists.
				foreach(BombData effectData in effectPro.BombList)
				{
					foreach(BombCombo combo in effectData.BombList)
						EffectResource_PreLoad(combo.goEffect);
				}
			}
		}
	}

	/// <summary>
	/// Sub-effects are cached by object name, not by path, so two prefabs with the same name share
	/// one entry.
	/// </summary>
	void EffectResource_PreLoad(GameObject obj)
	{
		if(obj == null)
			return;
		
		if(!ResourceCaching_Effect.ContainsKey(obj.name))
		{
			ResourceCaching_Effect.Add(obj.name, obj);
		}
	}
	
	public GameObject GetResource_GameObject(string path, string name, GameObject parent)
	{
		GameObject returnObj = null;
		
		try
		{ 
			// A key present with a null value returns null with no log. Only the first miss for a
			// name loads from Resources.
			if(ResourceCaching_GameObject.ContainsKey(name))
			{
				if(ResourceCaching_GameObject[name] != null)
					returnObj = Instantiate(ResourceCaching_GameObject[name]) as GameObject;
			}
			else
			{
				// A missing resource caches null, and Instantiate(null) then throws, which the
				// catch turns into a logged null return.
				GameObject tempObj = Resources.Load(path + name) as GameObject;
				ResourceCaching_GameObject.Add(name, tempObj);
				returnObj = Instantiate(tempObj) as GameObject;			
			}
		}
		catch (System.Exception e)
		{			
			LogManager.LogError("[GetResource_GameObject] | {0}\n{1}", path + name, e.Message);				
			return null;
		}
		
		if(returnObj == null)
			return null;
		
		// Without a parent the instance stays at scene root, and the local resets below act as
		// world values.
		if(parent != null)
			returnObj.transform.parent = parent.transform;
		
		// Resets the local transform so the instance sits at its parent's origin at unit scale.
		returnObj.transform.localPosition = Vector3.zero;
		returnObj.transform.localScale = Vector3.one;
		returnObj.transform.localRotation = Quaternion.identity;
		
		return returnObj;
	}

	/// <summary>
	/// Only returns equipment already cached by Load_AssetBundle_Equip. path is ignored and nothing
	/// falls back to Resources.
	/// </summary>
	public GameObject GetResource_Equip(string path, string name)
	{
		GameObject returnObj = null;
		
		if(ResourceCaching_Equip.ContainsKey(name) && ResourceCaching_Equip[name] != null)
		{
			returnObj = Instantiate(ResourceCaching_Equip[name]) as GameObject;
		}
		
		if(returnObj == null)
			return null;
		
		return returnObj;
	}

	public GameObject GetResource_Effect(string path, string name, GameObject parent, int tileSize)
	{
		GameObject returnObj = null;
		
		if(ResourceCaching_Effect.ContainsKey(name))
		{
			if(ResourceCaching_Effect[name] != null)
				returnObj = Instantiate(ResourceCaching_Effect[name]) as GameObject;
		}
		else
		{
			// Unlike the GameObject getter there is no try/catch, so a missing effect is cached as
			// null and returns null without calling Instantiate.
			GameObject tempObj = Resources.Load(path + name) as GameObject;
			ResourceCaching_Effect.Add(name, tempObj);
			if(tempObj != null)
				returnObj = Instantiate(tempObj) as GameObject;
		}
		
		if(returnObj == null)
			return null;		
		
		if(parent != null)      
		{
			returnObj.transform.parent = parent.transform;

			// Effects parented to a unit are also recorded in its UnitState.EffectList.
			UnitState state = parent.GetComponent<UnitState>();
			if(state != null)
			{
				state.EffectList.Add(returnObj);
			}
		}
		
		returnObj.transform.localPosition = Vector3.zero;
		returnObj.transform.localRotation = Quaternion.identity;
		
		// Effects authored on the UI layer have their scale reset before tiling. Others keep their
		// prefab scale as the base.
		if(returnObj.layer == LayerMask.NameToLayer("MAXON_UI"))
		{
			returnObj.transform.localScale = Vector3.one;
		}
		
		// Passes a unit scale vector and particle factor 1, so both transform scale and particle
		// sizes are multiplied by tileSize.
		SetEffectTransform(returnObj, Vector3.one, tileSize, 1f);
		
		returnObj.name = name;
		// Renamed to the cache key and forced onto the Effect layer after the UI layer check
		// above.
		returnObj.layer = LayerMask.NameToLayer("Effect");
		return returnObj;
	}	
	
	/// <summary>
	/// Multiplies the current scale by v3Scale and tileSize, and particle start size by
	/// particleSize and tileSize. For example, a scale of 0.5 at tileSize 2 becomes 1.
	/// </summary>
	public void SetEffectTransform(GameObject goEffect, Vector3 v3Scale , int nTileSize , float particleSize)
	{
		Vector3 v3Transform = goEffect.transform.localScale;
		float x = v3Scale.x * nTileSize * v3Transform.x;
		float y = v3Scale.y * nTileSize * v3Transform.y;
		float z = v3Scale.z * nTileSize * v3Transform.z;		
		goEffect.transform.localScale = new Vector3(x , y , z);		
		
		// GetComponentsInChildren is called without includeInactive, so particle systems on
		// inactive children keep their size.
		ParticleSystem[] arrSystem = goEffect.GetComponentsInChildren<ParticleSystem>();
		var Length = arrSystem.Length;
		for(int i = 0 ; i < Length ; ++i)
		{
			// The start size is multiplied in place, so calling this twice on one object
			// compounds: tile size 2 twice gives four times the size.
			arrSystem[i].startSize *= (particleSize * nTileSize);
		}
	}
	
	public Texture2D GetResource_Texture2D(string path, string name)
	{
		Texture2D result = null;
		
		try
		{
			// Misses fall back to Resources and cache the result even if it is null, so a null
			// entry logs an error on every later call.
			if(ResourceCaching_Texture.TryGetValue(name , out result) == false)
			{
				result = Resources.Load(path + name) as Texture2D;
				ResourceCaching_Texture.Add(name , result);
			}
		}
		catch (System.Exception e)
		{			
			LogManager.LogError("[GetResource_Texture2D] {0} - {1}", path + name, e.Message);	
			return null;
		}
		
		if(result == null)
		{
			LogManager.LogError("[GetResource_Texture2D] {0} is null", path + name);	
			return null;
		}
		
		// Overwrites the asset name with the cache key, which matters for Facebook ids.
		result.name = name;
		
		return result;
	}	
	
	/// <summary>
	/// Assigns a cached controller only. If nothing is cached under the name, the animator is left
	/// unchanged.
	/// </summary>
	public void GetResourceCaching_Controller(Animator anim, WeaponType type, byte sex)
	{
		//로드된 컨트롤러 이름
		string controllerName = Utility.GetAnimationControllerName(type , sex);

		//로드된 컨트롤러가 이미 떠 있는 컨트롤러라면 패스
		if(anim.runtimeAnimatorController != null && controllerName.Equals(anim.runtimeAnimatorController.name, System.StringComparison.OrdinalIgnoreCase))
			return;

		bool bGetResource = false;

		// Reads the cache only, so Load_AssetBundle_AllController must have run first for the
		// animator to change.
		if(ResourceCaching_Controller.ContainsKey(controllerName))
		{
			anim.runtimeAnimatorController = ResourceCaching_Controller[controllerName];	
			bGetResource = true; //성공적으로 로드됌.
		}
		
		if(bGetResource == false)
			return;

		// Renames the shared controller asset to the key so the early-return comparison above
		// matches next time.
		anim.runtimeAnimatorController.name = controllerName;
	}
	
	/// <summary>
	/// Drops each listed name from the texture cache and skips unknown names. Collection and
	/// unloading run once after the whole list.
	/// </summary>
	public void RemoveAssetBundle_Textures(List<string> textures)
	{
		Texture2D texture = null;
		
		for(int i = 0 ; i < textures.Count ; ++i)
		{		
			if(ResourceCaching_Texture.TryGetValue(textures[i], out texture))
			{
				// Only the cache entry is dropped. GC and UnloadUnusedAssets free the texture only
				// if no scene object still uses it.
				texture = null;
				ResourceCaching_Texture.Remove(textures[i]);
			}
		}
		
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Single-name form. It forces collection and unloading even when the name was not cached.
	/// </summary>
	public void RemoveAssetBundle_Texture(string name)
	{
		Texture2D texture = null;
		if(ResourceCaching_Texture.TryGetValue(name, out texture))
		{
			texture = null;
			ResourceCaching_Texture.Remove(name);
		}

		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Same for the prefab cache. The effect, equipment and controller caches are not touched.
	/// </summary>
	public void RemoveAssetBundle_GameObjects(List<string> objects)
	{
		GameObject resources = null;
		
		for(int i = 0 ; i < objects.Count ; ++i)
		{		
			if(ResourceCaching_GameObject.TryGetValue(objects[i], out resources))
			{
				resources = null;
				ResourceCaching_GameObject.Remove(objects[i]);
			}
		}

		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Only empties the effect cache. Instances already spawned keep their own objects.
	/// </summary>
	public void ClearEffect()
	{
		ResourceCaching_Effect.Clear();
	}


	#endregion
}
