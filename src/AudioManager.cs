using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sounds by the keys of the audio table, one AudioSource per key. A BGM-category sound
/// replaces the BGM that is playing.
/// </summary>
public class AudioManager : MonoSingleton<AudioManager>
{
	class AudioInfo
	{
		public string address;
		public bool isBGM;
		public float volume;
		public bool loop;
	}

	private Dictionary<string, AudioInfo> _dicInfo = new Dictionary<string, AudioInfo>();
	private Dictionary<string, AudioSource> _dicSource = new Dictionary<string, AudioSource>();
	private AudioSource _srcBGM;

	void Awake()
	{
		if (MonoSingleton<GameManager>.Instance.ManagerBase != null)
		{
			transform.parent = MonoSingleton<GameManager>.Instance.ManagerBase.transform;
		}
	}

	// Reads the audio table once: plain text in Resource mode, else the encrypted bundle.
	public IEnumerator Initialize()
	{
		if (_dicInfo.Count > 0)
			yield break;

		if (GameSetting.TableLoadType == LoadType.Resource)
		{
			TextAsset file = Resources.Load("Table/AudioTable") as TextAsset;
			if (file != null)
				LoadTable(file.text);
			yield break;
		}

		using (WWW www = new WWW(string.Format("file://{0}/table/audiotable.assetbundle", GameSetting.DefaultDataPath)))
		{
			yield return www;

			if (www.error == null)
			{
				TextAsset tAsset = Object.Instantiate(www.assetBundle.mainAsset) as TextAsset;
				LoadTable(FileEncrypt.DecryptFile(tAsset.text, KeyInfo.GetKey(TableType.AudioTable)));
				www.assetBundle.Unload(true);
			}
			else
			{
				LogManager.LogError("audiotable 에러 - {0}", www.error);
			}
		}
	}

	// Columns follow eAudioinfo after two header lines; a duplicate key keeps the first row.
	void LoadTable(string text)
	{
		using (System.IO.StringReader sr = new System.IO.StringReader(text))
		{
			sr.ReadLine();
			sr.ReadLine();

			string line;
			while ((line = sr.ReadLine()) != null)
			{
				string[] token = line.Split('\t');
				if (token.Length < (int)eAudioinfo.e99_MAX || _dicInfo.ContainsKey(token[(int)eAudioinfo.e00_key]))
					continue;

				AudioInfo info = new AudioInfo();
				info.address = token[(int)eAudioinfo.e03_address];
				info.isBGM = token[(int)eAudioinfo.e02_category].ToUpper() == "BGM";
				info.volume = float.Parse(token[(int)eAudioinfo.e04_volume]);
				info.loop = int.Parse(token[(int)eAudioinfo.e05_loop]) == 1;
				_dicInfo.Add(token[(int)eAudioinfo.e00_key], info);
			}
		}
	}

	public void Play(string key, bool isRestart)
	{
		AudioInfo info;
		if (!_dicInfo.TryGetValue(key, out info))
		{
			LogManager.LogWarning("[AudioManager] no sound {0}", key);
			return;
		}

		AudioSource src = GetSource(key, info.address);
		if (src == null)
			return;

		src.loop = info.loop;
		src.volume = info.volume * (info.isBGM ? GameSetting.QS_AudioBGM_Volume : GameSetting.QS_AudioOrder_Volume);

		if (info.isBGM)
		{
			if (_srcBGM != null && _srcBGM != src)
				_srcBGM.Stop();
			_srcBGM = src;
		}

		PlaySource(src, isRestart);
	}

	public void Stop(string key)
	{
		AudioSource src;
		if (_dicSource.TryGetValue(key, out src))
			src.Stop();
	}

	// Skill tool mode: the effect sounds are plain resources under sound/skill/, outside the table.
	public void Play_SkillTool(string name, bool isRestart)
	{
		AudioSource src = GetSource(name, "sound/skill/" + name);
		if (src == null)
			return;

		src.volume = GameSetting.QS_AudioOrder_Volume;
		PlaySource(src, isRestart);
	}

	// Callers pass the sound name as written; Play_SkillTool got it lower-cased.
	public void Stop_SkillTool(string name)
	{
		Stop(name.ToLower());
	}

	AudioSource GetSource(string key, string address)
	{
		AudioSource src;
		if (!_dicSource.TryGetValue(key, out src))
		{
			AudioClip clip = Resources.Load(address) as AudioClip;
			if (clip == null)
			{
				LogManager.LogWarning("[AudioManager] no clip {0}", address);
				return null;
			}

			src = gameObject.AddComponent<AudioSource>();
			src.playOnAwake = false;
			src.clip = clip;
			_dicSource.Add(key, src);
		}
		return src;
	}

	void PlaySource(AudioSource src, bool isRestart)
	{
		if (src.isPlaying && !isRestart)
			return;

		src.Play();
	}
}
