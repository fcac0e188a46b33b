using UnityEngine;
using PROTOCOL;

/// <summary>
/// The panel NetBase opens after three failed reconnects: its buttons retry or end the game.
/// </summary>
public class UIReconnect : MonoBehaviour
{
	public void BtnTouch_Retry(GameObject go)
	{
		MonoSingleton<NetBase>.Instance.ReconnectToServer(go);
	}

	public void BtnTouch_End(GameObject go)
	{
		MonoSingleton<NetBase>.Instance.EndApplication(go);
	}
}
