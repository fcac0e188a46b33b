using UnityEngine;

/// <summary>
/// Marks a panel that the back key can close. UIManager sends "SendEvent" to the topmost one, which
/// passes it on as functionName to target (the panel itself when empty).
/// </summary>
public class BackSpaceItem : MonoBehaviour
{
	public GameObject target;
	public string functionName = "BackSpaceEvent";

	void SendEvent()
	{
		(target != null ? target : gameObject).SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
