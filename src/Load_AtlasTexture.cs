using UnityEngine;

/// <summary>
/// Loads an atlas texture for the panel it sits on and releases it when the panel is destroyed.
/// </summary>
public class Load_AtlasTexture : MonoBehaviour
{
	[SerializeField] private UIManager.AtlasName _atlasName = UIManager.AtlasName.packageui;

	public bool IsCompleteLoad { get; private set; }

	void Awake()
	{
		MonoSingleton<UIManager>.Instance.SetAtlasTexture(_atlasName, () => IsCompleteLoad = true);
	}

	void OnDestroy()
	{
		if (DestroyManager.UIManager)
			MonoSingleton<UIManager>.Instance.Remove_AtlasTexture(_atlasName);
	}
}
