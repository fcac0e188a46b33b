using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows message boxes on the MESSAGEBOX or SYSTEMMESSAGEBOX panel. A box asked for while the same
/// panel is open waits in a queue and is shown once the open one is answered.
/// </summary>
public class UIMessageBoxManager : MonoSingleton<UIMessageBoxManager>
{
	private Queue<CMessageBox>[] _queueMsg = { new Queue<CMessageBox>(), new Queue<CMessageBox>() };

	void Awake()
	{
		if (MonoSingleton<GameManager>.Instance.ManagerBase != null)
		{
			transform.parent = MonoSingleton<GameManager>.Instance.ManagerBase.transform;
		}
	}

	public void SetMsgBox(bool isSystem, string title, string note, Action<GameObject> callback)
	{
		SetMsgBox(isSystem, title, note, Color.white, callback);
	}

	public void SetMsgBox(bool isSystem, string title, string note, Action<GameObject> ok, Action<GameObject> cancel)
	{
		SetMsgBox(isSystem, title, note, Color.white, ok, cancel);
	}

	public void SetMsgBox(bool isSystem, string title, string note, Color color, Action<GameObject> callback)
	{
		Show(isSystem, new CMessageBox { okCancel = false, title = title, note = note, color = color, ok = callback });
	}

	public void SetMsgBox(bool isSystem, string title, string note, Color color, Action<GameObject> ok, Action<GameObject> cancel)
	{
		Show(isSystem, new CMessageBox { okCancel = true, title = title, note = note, color = color, ok = ok, cancel = cancel });
	}

	private void Show(bool isSystem, CMessageBox msg)
	{
		G_ID gid = isSystem ? G_ID.SYSTEMMESSAGEBOX : G_ID.MESSAGEBOX;
		Queue<CMessageBox> queue = _queueMsg[isSystem ? 1 : 0];

		if (MonoSingleton<UIManager>.Instance.GetPanelActive(gid))
		{
			queue.Enqueue(msg);
			return;
		}

		// The button closes the panel before the callback runs; the next queued box follows it.
		Action<GameObject> ok = msg.ok, cancel = msg.cancel;
		msg.ok = go => { if (ok != null) ok(go); ShowNext(isSystem, queue); };
		msg.cancel = go => { if (cancel != null) cancel(go); ShowNext(isSystem, queue); };

		MonoSingleton<UIManager>.Instance.OpenPanel(gid).GetComponent<UIMessageBox>().SetMessageBox(msg);
	}

	private void ShowNext(bool isSystem, Queue<CMessageBox> queue)
	{
		if (queue.Count > 0 && !MonoSingleton<UIManager>.Instance.GetPanelActive(isSystem ? G_ID.SYSTEMMESSAGEBOX : G_ID.MESSAGEBOX))
		{
			Show(isSystem, queue.Dequeue());
		}
	}
}
