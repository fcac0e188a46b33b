/*
 * Manages NGUI panels spread over six UI roots, each with its own camera. Panels are looked up by
 * G_ID: first in CachePanels, then among the roots' children, then loaded from a prefab under
 * prefab/ui. Opening or closing a panel updates an open count for its root's layer and turns that
 * root's camera on, or off once the count reaches zero. Panels that carry a BackSpaceItem are kept
 * in BackSpaceItemList by depth, and the back key, CloseAllUI/ReturnUI and SendByOpenUI walk that
 * list. Initialize must run before the loading labels are used.
 */
using MysticTower;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoSingleton<UIManager>
{
	/// <summary>
	/// Each value's name is the ResourceManager atlas key, and its int value indexes atlases, so
	/// the enum order must match that array.
	/// </summary>
	public enum AtlasName
	{
		mainui,
		packageui
	}

	/// <summary>
	/// Filled by GetPanel; an entry can outlive its destroyed object, and GetPanel and
	/// ClosePanel(G_ID) prune such entries when they find them null.
	/// </summary>
	[HideInInspector]
	public Dictionary<G_ID, UIPanel> CachePanels = new Dictionary<G_ID, UIPanel>();

	/// <summary>
	/// Open panels that have a BackSpaceItem, kept in descending depth by UpdateBackSpaceItem, so
	/// index 0 is the topmost.
	/// </summary>
	[HideInInspector]
	public List<UIPanel> BackSpaceItemList = new List<UIPanel>();

	/// <summary>
	/// Open panels on the system root's layer; it rises only when an inactive panel is activated,
	/// falls on close, and is clamped at zero, where the camera is hidden.
	/// </summary>
	private int _nSystemUsedCount;

	private int _nViewUsedCount;

	/// <summary>
	/// Panels hidden by CloseAllUI, keyed by the calling panel, so ReturnUI can reopen them or
	/// ReturnDelUI can destroy exactly those.
	/// </summary>
	private Dictionary<G_ID, List<UIPanel>> _closeSaveList = new Dictionary<G_ID, List<UIPanel>>();

	private int _nUIUsedCount2;

	private int _nViewUsedCount2;

	private int _nSystemUsedCount2;

	/// <summary>
	/// Overwritten by GetManualHeight in Initialize; 720 applies only until then.
	/// </summary>
	public int nManualHeight = 720;

	public int nAnchorOffset = 80;

	public UnityEngine.Font defaultFont;

	public int nLetterBoxHeight;

	public bool IsLetterBox;

	public GameObject go2DRoot;

	public GameObject goViewRoot;

	public GameObject goSystemRoot;

	public GameObject goUICamera;

	public GameObject goViewCamera;

	public GameObject goSystemCamera;

	public GameObject go2DRoot2;

	public GameObject goViewRoot2;

	public GameObject goSystemRoot2;

	public GameObject goUICamera2;

	public GameObject goViewCamera2;

	public GameObject goSystemCamera2;

	/// <summary>
	/// Bound to the loading panel's labels in Initialize; SetLoadingText and SetLoadingText2 write
	/// through them.
	/// </summary>
	public UILabel uiLabel;

	public UILabel uiLabel2;

	/// <summary>
	/// Indexed by (int)AtlasName.
	/// </summary>
	public UIAtlas[] atlases;

	public void Initialize()
	{
		// Runs first because it overwrites nManualHeight, which all six roots then take as both
		// manual and minimum height.
		GetManualHeight();
		UIRoot root2D = go2DRoot.GetComponent<UIRoot>();
		UIRoot systemRoot = goSystemRoot.GetComponent<UIRoot>();
		UIRoot viewRoot = goViewRoot.GetComponent<UIRoot>();
		UIRoot secondRoot2D = go2DRoot2.GetComponent<UIRoot>();
		UIRoot secondSystemRoot = goSystemRoot2.GetComponent<UIRoot>();
		UIRoot secondViewRoot = goViewRoot2.GetComponent<UIRoot>();
		root2D.manualHeight = nManualHeight;
		root2D.minimumHeight = nManualHeight;
		systemRoot.manualHeight = nManualHeight;
		systemRoot.minimumHeight = nManualHeight;
		viewRoot.manualHeight = nManualHeight;
		viewRoot.minimumHeight = nManualHeight;
		secondRoot2D.manualHeight = nManualHeight;
		secondRoot2D.minimumHeight = nManualHeight;
		secondSystemRoot.manualHeight = nManualHeight;
		secondSystemRoot.minimumHeight = nManualHeight;
		secondViewRoot.manualHeight = nManualHeight;
		secondViewRoot.minimumHeight = nManualHeight;
		// Only tall aspect ratios pass 800; for example 2048x1536 gives 1536*1280/2048 = 960 and
		// opens the letter box.
		if (nManualHeight > 800)
		{
			OpenPanel(G_ID.LETTER_BOX);
		}
		// GetPanel finds or instantiates the loading panel without activating it, just to take its
		// two labels.
		UILoading loading = MonoSingleton<UIManager>.Instance.GetPanel(G_ID.LOADING).GetComponent<UILoading>();
		MonoSingleton<UIManager>.Instance.uiLabel = loading.uiLabelLoadingText;
		MonoSingleton<UIManager>.Instance.uiLabel2 = loading.uiLabelLoadingText2;
		// The tooltip panel is made here and kept, because UITooltip's Show methods need its instance.
		GetPanel(G_ID.TOOLTIP);
	}

	/// <summary>
	/// Scales screen height to a 1280-unit width and rounds odd results up to even. For 1920x1080:
	/// 1080*1280/1920 = 720. For 2436x1125: 1440000/2436 = 591.1, truncated to 591, odd, so 592.
	/// </summary>
	private void GetManualHeight()
	{
		int height = Screen.height;
		int width = Screen.width;
		nManualHeight = (int)((float)height * 1280f / (float)width);
		if (nManualHeight % 2 == 1)
		{
			nManualHeight++;
		}
	}

	/// <summary>
	/// Removes the panel first so it never appears twice. When opening, it inserts before the first
	/// entry of lower depth, so equal depths go after existing ones. With depths [50, 20] and a new
	/// panel at 30, the list becomes [50, 30, 20]. Panels without BackSpaceItem are ignored.
	/// </summary>
	private void UpdateBackSpaceItem(UIPanel panel, bool isOpen)
	{
		BackSpaceItem component = panel.GetComponent<BackSpaceItem>();
		if (component == null)
		{
			return;
		}
		if (BackSpaceItemList.Contains(panel))
		{
			BackSpaceItemList.Remove(panel);
		}
		if (isOpen)
		{
			for (int i = 0; i < BackSpaceItemList.Count; i++)
			{
				if (BackSpaceItemList[i].depth < panel.depth)
				{
					BackSpaceItemList.Insert(i, panel);
					return;
				}
			}
			BackSpaceItemList.Add(panel);
		}
	}

	/// <summary>
	/// Back key by priority: an open web view swallows it, then the system box, then the normal
	/// message box gets SendEvent, and during loading it offers to exit the game.
	/// </summary>
	public void BackSpaceItemProcess()
	{
		if (GetPanelActive(G_ID.WEBVIEW_NOTICE) || GetPanelActive(G_ID.WEBVIEW_COMMON) || GetPanelActive(G_ID.WEBVIEW_SPLIT))
		{
			return;
		}
		if (GetPanelActive(G_ID.SYSTEMMESSAGEBOX))
		{
			GetPanel(G_ID.SYSTEMMESSAGEBOX).SendMessage("SendEvent", SendMessageOptions.DontRequireReceiver);
			return;
		}
		if (GetPanelActive(G_ID.MESSAGEBOX))
		{
			GetPanel(G_ID.MESSAGEBOX).SendMessage("SendEvent", SendMessageOptions.DontRequireReceiver);
			return;
		}
		if (GetPanelActive(G_ID.LOADING) || GetPanelActive(G_ID.LOADING_WAIT))
		{
			OpenSystemMsgBox("SYSTEM", TextTranslation.GetText(T_ID.MSG_EXIT_GAME), MonoSingleton<GameManager>.Instance.Btn_CloseGame, null);
			return;
		}
		// With no tracked panel, the back key offers to exit.
		if (BackSpaceItemList.Count == 0)
		{
			OpenSystemMsgBox("SYSTEM", TextTranslation.GetText(T_ID.MSG_EXIT_GAME), MonoSingleton<GameManager>.Instance.Btn_CloseGame, null);
		}
		else
		{
			// Only the first active entry, the one with the highest depth, gets SendEvent.
			for (int i = 0; i < BackSpaceItemList.Count; i++)
			{
				if (BackSpaceItemList[i].gameObject.activeSelf)
				{
					BackSpaceItemList[i].SendMessage("SendEvent", SendMessageOptions.DontRequireReceiver);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Only an active object is hidden and counted down, so a repeated close does not lower a count
	/// twice.
	/// </summary>
	public void ClosePanel(GameObject sender, bool isDestroy = false)
	{
		if (NGUITools.GetActive(sender))
		{
			NGUITools.SetActive(sender, false);
			UIPanel component = sender.GetComponent<UIPanel>();
			if (component != null)
			{
				UpdateBackSpaceItem(component, false);
			}
			UITooltip.ShowText(null);
			// The object's layer picks the count; a layer matching none of the checked roots
			// changes no count and hides no camera.
			if (sender.layer == goSystemRoot.layer)
			{
				_nSystemUsedCount--;
				if (_nSystemUsedCount <= 0)
				{
					_nSystemUsedCount = 0;
					NGUITools.SetActive(goSystemCamera, false);
				}
			}
			else if (sender.layer == goViewRoot.layer)
			{
				_nViewUsedCount--;
				if (_nViewUsedCount <= 0)
				{
					_nViewUsedCount = 0;
					NGUITools.SetActive(goViewCamera, false);
				}
			}
			else if (sender.layer == go2DRoot2.layer)
			{
				_nUIUsedCount2--;
				if (_nUIUsedCount2 <= 0)
				{
					_nUIUsedCount2 = 0;
					NGUITools.SetActive(goUICamera2, false);
				}
			}
			else if (sender.layer == goViewRoot2.layer)
			{
				_nViewUsedCount2--;
				if (_nViewUsedCount2 <= 0)
				{
					_nViewUsedCount2 = 0;
					NGUITools.SetActive(goViewCamera2, false);
				}
			}
			else if (sender.layer == goSystemRoot2.layer)
			{
				_nSystemUsedCount2--;
				if (_nSystemUsedCount2 <= 0)
				{
					_nSystemUsedCount2 = 0;
					NGUITools.SetActive(goSystemCamera2, false);
				}
			}
		}
		if (isDestroy)
		{
			// The cache key is parsed from the object name, so the name must be exactly a G_ID
			// member, as GetPanel names its instances; Enum.Parse throws otherwise.
			CachePanels.Remove((G_ID)(int)Enum.Parse(typeof(G_ID), sender.name));
			UnityEngine.Object.Destroy(sender);
			// Each destroying close also unloads unused assets and runs a full collection.
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}

	/// <summary>
	/// Only cached panels are handled. A destroyed entry is pruned, and the back-space entry and
	/// tooltip are cleared even when the panel is already inactive.
	/// </summary>
	public void ClosePanel(G_ID gid, bool isDestroy = false)
	{
		UIPanel value = null;
		if (!CachePanels.TryGetValue(gid, out value))
		{
			return;
		}
		if (value == null)
		{
			CachePanels.Remove(gid);
			return;
		}
		UpdateBackSpaceItem(value, false);
		UITooltip.ShowText(null);
		if (NGUITools.GetActive(value.gameObject))
		{
			NGUITools.SetActive(value.gameObject, false);
			if (value.gameObject.layer == goSystemRoot.layer)
			{
				_nSystemUsedCount--;
				if (_nSystemUsedCount <= 0)
				{
					_nSystemUsedCount = 0;
					NGUITools.SetActive(goSystemCamera, false);
				}
			}
			else if (value.gameObject.layer == goViewRoot.layer)
			{
				_nViewUsedCount--;
				if (_nViewUsedCount <= 0)
				{
					_nViewUsedCount = 0;
					NGUITools.SetActive(goViewCamera, false);
				}
			}
			else if (value.gameObject.layer == go2DRoot2.layer)
			{
				_nUIUsedCount2--;
				if (_nUIUsedCount2 <= 0)
				{
					_nUIUsedCount2 = 0;
					NGUITools.SetActive(goUICamera2, false);
				}
			}
			else if (value.gameObject.layer == goViewRoot2.layer)
			{
				_nViewUsedCount2--;
				if (_nViewUsedCount2 <= 0)
				{
					_nViewUsedCount2 = 0;
					NGUITools.SetActive(goViewCamera2, false);
				}
			}
			else if (value.gameObject.layer == goSystemRoot2.layer)
			{
				_nSystemUsedCount2--;
				if (_nSystemUsedCount2 <= 0)
				{
					_nSystemUsedCount2 = 0;
					NGUITools.SetActive(goSystemCamera2, false);
				}
			}
		}
		// Destroying removes the cache entry first, so the next GetPanel for gid searches the
		// roots and the prefab again.
		if (isDestroy)
		{
			CachePanels.Remove(gid);
			UnityEngine.Object.Destroy(value.gameObject);
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}

	/// <summary>
	/// Drops the cache entry and destroys the object without changing open counts or
	/// BackSpaceItemList; ReturnDelUI calls it on panels that CloseAllUI already closed.
	/// </summary>
	public void DestroyPanel(G_ID gid)
	{
		UIPanel value = null;
		if (!CachePanels.TryGetValue(gid, out value))
		{
			return;
		}
		CachePanels.Remove(gid);
		if (!(value == null))
		{
			UnityEngine.Object.Destroy(value.gameObject);
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}

	/// <summary>
	/// Returns null when the panel can neither be found nor loaded.
	/// </summary>
	public UIPanel OpenPanel(G_ID gid, GameObject call = null)
	{
		UIPanel panel = GetPanel(gid);
		if (panel == null)
		{
			return null;
		}
		return OpenPanel(panel, call);
	}

	/// <summary>
	/// Resolving callID through GetPanel may instantiate that panel too; if it can't be resolved,
	/// gid opens without a caller.
	/// </summary>
	public UIPanel OpenPanel(G_ID gid, G_ID callID)
	{
		UIPanel panel = GetPanel(gid);
		if (panel == null)
		{
			return null;
		}
		UIPanel panel2 = GetPanel(callID);
		if (panel2 == null)
		{
			return OpenPanel(panel);
		}
		return OpenPanel(panel, panel2.gameObject);
	}

	/// <summary>
	/// Only an inactive panel is activated, registered and counted; an already open panel comes
	/// back unchanged and gets no new SetCallUI.
	/// </summary>
	public UIPanel OpenPanel(UIPanel panel, GameObject call = null)
	{
		if (!NGUITools.GetActive(panel.gameObject))
		{
			panel.gameObject.SetActive(true);
			UpdateBackSpaceItem(panel, true);
			if (call != null)
			{
				// SetCallUI receives the caller object; a panel without that method raises no
				// error.
				panel.SendMessage("SetCallUI", call, SendMessageOptions.DontRequireReceiver);
			}
			UITooltip.ShowText(null);
			// The first four roots are checked as one chain, and the second system root is checked
			// separately after it.
			if (panel.gameObject.layer == goSystemRoot.layer)
			{
				_nSystemUsedCount++;
				NGUITools.SetActive(goSystemCamera, true);
			}
			else if (panel.gameObject.layer == goViewRoot.layer)
			{
				_nViewUsedCount++;
				NGUITools.SetActive(goViewCamera, true);
			}
			else if (panel.gameObject.layer == go2DRoot2.layer)
			{
				_nUIUsedCount2++;
				NGUITools.SetActive(goUICamera2, true);
			}
			else if (panel.gameObject.layer == goViewRoot2.layer)
			{
				_nViewUsedCount2++;
				NGUITools.SetActive(goViewCamera2, true);
			}
			if (panel.gameObject.layer == goSystemRoot2.layer)
			{
				_nSystemUsedCount2++;
				NGUITools.SetActive(goSystemCamera2, true);
			}
		}
		return panel;
	}

	/// <summary>
	/// Hides every active back-space panel except callUI's own panel and TUTORIAL_FORCE, recording
	/// them under callUI. While a record for callUI exists, a further call does nothing.
	/// </summary>
	public void CloseAllUI(G_ID callUI)
	{
		if (!_closeSaveList.ContainsKey(callUI))
		{
			List<UIPanel> list = new List<UIPanel>();
			UIPanel panel = GetPanel(callUI);
			// Iterates a copy because ClosePanel removes entries from BackSpaceItemList during the
			// loop.
			List<UIPanel> openList = new List<UIPanel>(BackSpaceItemList);
			for (int i = 0; i < openList.Count; i++)
			{
				UIPanel uIPanel = openList[i];
				if (!(uIPanel == null) && !(uIPanel == panel) && !(uIPanel.name == "TUTORIAL_FORCE") && NGUITools.GetActive(uIPanel.gameObject))
				{
					ClosePanel(uIPanel.gameObject);
					list.Add(uIPanel);
				}
			}
			_closeSaveList.Add(callUI, list);
		}
	}

	/// <summary>
	/// Reopens the recorded panels in their saved order, highest depth first, then drops the record
	/// whether or not one existed.
	/// </summary>
	public void ReturnUI(G_ID callUI)
	{
		List<UIPanel> value;
		if (_closeSaveList.TryGetValue(callUI, out value))
		{
			for (int i = 0; i < value.Count; i++)
			{
				OpenPanel(value[i]);
			}
		}
		_closeSaveList.Remove(callUI);
	}

	/// <summary>
	/// Destroys the recorded panels, found by parsing their names, except noDelete, which stays
	/// closed and cached.
	/// </summary>
	public void ReturnDelUI(G_ID callUI, G_ID noDelete)
	{
		List<UIPanel> value;
		if (_closeSaveList.TryGetValue(callUI, out value))
		{
			for (int i = 0; i < value.Count; i++)
			{
				G_ID g_ID = (G_ID)(int)Enum.Parse(typeof(G_ID), value[i].name);
				if (g_ID != noDelete)
				{
					DestroyPanel(g_ID);
				}
			}
		}
		_closeSaveList.Remove(callUI);
	}

	/// <summary>
	/// Clears all CloseAllUI records, then closes and destroys every cached panel except loading,
	/// loading wait, letter box, tooltip, chatting and those in notDelete.
	/// </summary>
	public void AllDeleteUI(params G_ID[] notDelete)
	{
		_closeSaveList.Clear();
		// Keys are gathered first because a destroying ClosePanel removes from CachePanels, which
		// must not change inside the foreach.
		List<G_ID> list = new List<G_ID>();
		foreach (KeyValuePair<G_ID, UIPanel> cachePanel in CachePanels)
		{
			if (cachePanel.Key == G_ID.LOADING || cachePanel.Key == G_ID.LOADING_WAIT || cachePanel.Key == G_ID.LETTER_BOX || cachePanel.Key == G_ID.TOOLTIP || cachePanel.Key == G_ID.CHATTING)
			{
				continue;
			}
			bool flag = false;
			for (int i = 0; i < notDelete.Length; i++)
			{
				if (notDelete[i] == cachePanel.Key)
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				list.Add(cachePanel.Key);
				BackSpaceItemList.Remove(cachePanel.Value);
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			// Each destroy triggers its own asset unload and collection, once per panel.
			ClosePanel(list[j], true);
		}
	}

	/// <summary>
	/// Sends methodName to tracked panels, passing value only when it is non-null, and removes
	/// entries whose panel was destroyed.
	/// </summary>
	public void SendByOpenUI(string methodName, object value = null)
	{
		for (int i = 0; i < BackSpaceItemList.Count; i++)
		{
			if (BackSpaceItemList[i] == null)
			{
				BackSpaceItemList.RemoveAt(i);
			}
			else if (value != null)
			{
				BackSpaceItemList[i].SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				BackSpaceItemList[i].SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// A cached panel whose object was destroyed compares equal to null under Unity's overload and
	/// is pruned before the search.
	/// </summary>
	public UIPanel GetPanel(G_ID gid)
	{
		UIPanel value = null;
		if (CachePanels.TryGetValue(gid, out value))
		{
			if (value != null)
			{
				return value;
			}
			CachePanels.Remove(gid);
		}
		// The roots are searched in a fixed order, so a name found under an earlier root wins.
		Transform transform = Utility.GetChild(go2DRoot.transform, gid.ToString());
		if (transform == null)
		{
			transform = Utility.GetChild(goViewRoot.transform, gid.ToString());
		}
		if (transform == null)
		{
			transform = Utility.GetChild(goSystemRoot.transform, gid.ToString());
		}
		if (transform == null)
		{
			transform = Utility.GetChild(go2DRoot2.transform, gid.ToString());
		}
		if (transform == null)
		{
			transform = Utility.GetChild(goViewRoot2.transform, gid.ToString());
		}
		if (transform == null)
		{
			transform = Utility.GetChild(goSystemRoot2.transform, gid.ToString());
		}
		if (transform == null)
		{
			// The prefab's own layer decides its root; a layer matching none of the six leaves it
			// at the scene top level.
			string path = $"prefab/ui/{gid}";
			GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
			if (gameObject == null)
			{
				return null;
			}
			// Renaming removes the "(Clone)" suffix, so later name lookups and Enum.Parse on the
			// name succeed.
			gameObject.name = gid.ToString();
			value = gameObject.GetComponent<UIPanel>();
			if (value == null)
			{
				return null;
			}
			if (gameObject.layer == LayerMask.NameToLayer("DRAVOVAN_UI"))
			{
				gameObject.transform.parent = go2DRoot.transform;
			}
			else if (gameObject.layer == LayerMask.NameToLayer("SYSTEM_UI"))
			{
				gameObject.transform.parent = goSystemRoot.transform;
			}
			else if (gameObject.layer == LayerMask.NameToLayer("VIEW_UI"))
			{
				gameObject.transform.parent = goViewRoot.transform;
			}
			else if (gameObject.layer == LayerMask.NameToLayer("DRAVOVAN_UI2"))
			{
				gameObject.transform.parent = go2DRoot2.transform;
			}
			else if (gameObject.layer == LayerMask.NameToLayer("SYSTEM_UI2"))
			{
				gameObject.transform.parent = goSystemRoot2.transform;
			}
			else if (gameObject.layer == LayerMask.NameToLayer("VIEW_UI2"))
			{
				gameObject.transform.parent = goViewRoot2.transform;
			}
			// The transform is reset after reparenting so the panel sits at its root's origin with
			// unit scale.
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localScale = Vector3.one;
			CachePanels.Add(gid, value);
			return value;
		}
		value = transform.gameObject.GetComponent<UIPanel>();
		if (value == null)
		{
			return null;
		}
		CachePanels.Add(gid, value);
		return value;
	}

	/// <summary>
	/// Reads only the cache and never calls GetPanel, so a panel that exists in the hierarchy but
	/// was never fetched reports false.
	/// </summary>
	public bool GetPanelActive(G_ID gid)
	{
		UIPanel value = null;
		if (!CachePanels.TryGetValue(gid, out value))
		{
			return false;
		}
		if (value == null)
		{
			return false;
		}
		return NGUITools.GetActive(value.gameObject);
	}

	/// <summary>
	/// Also true for an entry whose object was destroyed, since only the key is checked.
	/// </summary>
	public bool IsExistPanel(G_ID gid)
	{
		return CachePanels.ContainsKey(gid);
	}

	/// <summary>
	/// The first argument to SetMsgBox is true for system boxes here and false in the OpenMsgBox
	/// overloads.
	/// </summary>
	public void OpenSystemMsgBox(string title, string note, Action<GameObject> callback = null)
	{
		MonoSingleton<UIMessageBoxManager>.Instance.SetMsgBox(true, title, note, callback);
	}

	public void OpenSystemMsgBox(string title, string note, Action<GameObject> ok, Action<GameObject> cancel)
	{
		MonoSingleton<UIMessageBoxManager>.Instance.SetMsgBox(true, title, note, ok, cancel);
	}

	public void OpenMsgBox(string title, string note, Action<GameObject> callback = null)
	{
		MonoSingleton<UIMessageBoxManager>.Instance.SetMsgBox(false, title, note, callback);
	}

	public void OpenMsgBox(string title, string note, Action<GameObject> ok, Action<GameObject> cancel)
	{
		MonoSingleton<UIMessageBoxManager>.Instance.SetMsgBox(false, title, note, ok, cancel);
	}

	public void OpenMsgBox(string title, string note, Color color, Action<GameObject> callback)
	{
		MonoSingleton<UIMessageBoxManager>.Instance.SetMsgBox(false, title, note, color, callback);
	}

	public void OpenMsgBox(string title, string note, Color color, Action<GameObject> ok, Action<GameObject> cancel)
	{
		MonoSingleton<UIMessageBoxManager>.Instance.SetMsgBox(false, title, note, color, ok, cancel);
	}

	/// <summary>
	/// Opening an already open notify panel returns the same instance, so each call writes new
	/// content into one panel.
	/// </summary>
	public void OpenNotifyTip(string text)
	{
		OpenPanel(G_ID.NOTIFY).GetComponent<UINotify>().SetNotifyTip(text);
	}

	public void OpenNotify(string name, string text)
	{
		OpenPanel(G_ID.NOTIFY).GetComponent<UINotify>().SetNotifyChat(name, text);
	}

	public void OpenNotifyAlarmMessage(SALARMMESSAGE msg)
	{
		OpenPanel(G_ID.NOTIFY).GetComponent<UINotify>().SetNotifyAlarm(msg);
	}

	/// <summary>
	/// Opens the loading panel and writes into the label that Initialize bound.
	/// </summary>
	public void SetLoadingText(string strMsg)
	{
		OpenPanel(G_ID.LOADING);
		uiLabel.text = strMsg;
	}

	public void SetLoadingText2(string strMsg)
	{
		OpenPanel(G_ID.LOADING);
		uiLabel2.text = strMsg;
	}

	/// <summary>
	/// SetText receives the string; the panel raises no error if it lacks that method.
	/// </summary>
	public void OpenLoadingWait(string str)
	{
		MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.LOADING_WAIT).SendMessage("SetText", str, SendMessageOptions.DontRequireReceiver);
	}

	public void CloseLoadingWiat()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.LOADING_WAIT);
	}

	/// <summary>
	/// Loads the texture named "open" plus num under texture/ and releases the previous one when it
	/// has a different name; num 3 after "open2" loads "open3" and removes "open2".
	/// </summary>
	public void LoadNextLoadingImg(int num, string prevName)
	{
		string text = "open" + num;
		StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_Texture("texture/", text, null));
		if (!string.IsNullOrEmpty(prevName) && text != prevName)
		{
			MonoSingleton<ResourceManager>.Instance.RemoveAssetBundle_Texture(prevName);
		}
	}

	/// <summary>
	/// Defers the check by 0.01 seconds through Invoke, which calls CheckForceOpenUI_Delay by its
	/// name string, so renaming that method breaks the call.
	/// </summary>
	public void CheckForceOpenUI()
	{
		Invoke("CheckForceOpenUI_Delay", 0.01f);
	}

	/// <summary>
	/// Does nothing outside MainScene. With the deck tutorial open, the first UI opens at once.
	/// </summary>
	private void CheckForceOpenUI_Delay()
	{
		if (MonoSingleton<SceneManager>.Instance.GetCurrentScene().name != "MainScene")
		{
			return;
		}
		// Otherwise the chain needs IsTutorialOpen(NONE) to be false, no reserved tutorial and
		// none of the four lobby panels showing. Each check may open one pop-up and stop the rest
		// by short-circuit evaluation.
		if (MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.DECK))
		{
			OpenFirstUI();
			MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eNone;
			MonoSingleton<TempStorage>.Instance.IsCheckForceOpen = true;
		}
		else if (!MonoSingleton<TutorialManager>.Instance.IsTutorialOpen(TUTORIAL_ID.NONE) && MonoSingleton<TutorialManager>.Instance.ReserveID == TUTORIAL_ID.NONE && !GetPanelActive(G_ID.LOBBY_ACHIEVEMENT) && !GetPanelActive(G_ID.LOBBY_DAYQUEST) && !GetPanelActive(G_ID.LOBBY_MAIL) && !GetPanelActive(G_ID.ATTEND) && !CheckRecvLockKey() && !MonoSingleton<MissionManager>.Instance.IsCompleteMission() && !CheckLevelUp() && !CheckAttend() && !CehckPackage())
		{
			// This point is reached only when no pop-up fired; FirstOpenType is then reset and
			// IsCheckForceOpen set, so earlier calls show one pop-up each.
			if (MonoSingleton<TempStorage>.Instance.FirstOpenType != eFirstOpenType.eNone)
			{
				OpenFirstUI();
			}
			MonoSingleton<TempStorage>.Instance.FirstOpenType = eFirstOpenType.eNone;
			MonoSingleton<TempStorage>.Instance.IsCheckForceOpen = true;
		}
	}

	/// <summary>
	/// The update flag is cleared before the key news panel opens, so that news shows once.
	/// </summary>
	private bool CheckRecvLockKey()
	{
		short count = (short)MonoSingleton<UserInfo>.Instance.SareaOpen.Count;
		if (count > 0 && MonoSingleton<UserInfo>.Instance.SareaOpen[count].bUpdate)
		{
			MonoSingleton<UserInfo>.Instance.SareaOpen[count].bUpdate = false;
			OpenPanel(G_ID.LOBBY_KEY_NEWS);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The user level-up is checked before the mercenary notice, so a pending mercenary notice
	/// waits for a later call. Each branch clears its trigger and requests the post box list.
	/// </summary>
	private bool CheckLevelUp()
	{
		if (MonoSingleton<TempStorage>.Instance.UserLevel != MonoSingleton<UserInfo>.Instance.CharInfo.iLevel)
		{
			OpenPanel(G_ID.LOBBY_MERCENARY_LVUP).GetComponent<UILobby_Mercenary_Lvup>().SetTextUser();
			MonoSingleton<TempStorage>.Instance.UserLevel = MonoSingleton<UserInfo>.Instance.CharInfo.iLevel;
			NetBase_Request.Send(R_ID.RequestPostBoxList);
			return true;
		}
		// Merc30Index of 0 means no mercenary notice is pending.
		if (MonoSingleton<GameManager>.Instance.Merc30Index != 0)
		{
			OpenPanel(G_ID.LOBBY_MERCENARY_LVUP).GetComponent<UILobby_Mercenary_Lvup>().SetTextMerc(MonoSingleton<GameManager>.Instance.Merc30Index, MonoSingleton<GameManager>.Instance.Merc30Count);
			MonoSingleton<GameManager>.Instance.Merc30Index = 0;
			MonoSingleton<GameManager>.Instance.Merc30Count = 0;
			NetBase_Request.Send(R_ID.RequestPostBoxList);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows attendance only when TempStorage.IsAttend is false and the attendance check flag is
	/// not yet set.
	/// </summary>
	private bool CheckAttend()
	{
		if (!MonoSingleton<TempStorage>.Instance.IsAttend && !MonoSingleton<GameManager>.Instance.Attendance.bCheck)
		{
			OpenPanel(G_ID.ATTEND);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Offers the monthly package while fewer than max_buy are bought, then the starter package
	/// once stage 10 is cleared with none bought and IsLobby false. Each offer shows once per its
	/// TempStorage flag.
	/// </summary>
	public bool CehckPackage()
	{
		if (MonoSingleton<UserInfo>.Instance.BuyPackageInfo.iMonthlyPack < tb_package_monthly.GetHeader.max_buy && !MonoSingleton<TempStorage>.Instance.IsOpenMonthlyPackage)
		{
			UIPackage monthlyPackage = OpenPanel(G_ID.PACKAGE).GetComponent<UIPackage>();
			if (monthlyPackage != null)
			{
				monthlyPackage.OpenMonth();
			}
			MonoSingleton<TempStorage>.Instance.IsOpenMonthlyPackage = true;
			return true;
		}
		if (MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage >= 10 && MonoSingleton<UserInfo>.Instance.BuyPackageInfo.iBeginnerPack == 0 && !MonoSingleton<TempStorage>.Instance.IsLobby && !MonoSingleton<TempStorage>.Instance.IsOpenStarterPackage)
		{
			UIPackage starterPackage = OpenPanel(G_ID.PACKAGE).GetComponent<UIPackage>();
			if (starterPackage != null)
			{
				starterPackage.OpenStarter();
			}
			MonoSingleton<TempStorage>.Instance.IsOpenStarterPackage = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each case opens the target panels and then closes LOBBY; an unmatched FirstOpenType opens
	/// nothing.
	/// </summary>
	private void OpenFirstUI()
	{
		switch (MonoSingleton<TempStorage>.Instance.FirstOpenType)
		{
		case eFirstOpenType.eRestart:
		{
			OpenPanel(G_ID.LOBBY_MAP);
			// The stage number is taken from the normal or hard last stage, according to
			// DifficultyType.
			int iStageNo = ((MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eNormal) ? MonoSingleton<UserInfo>.Instance.CharStageInfo.iLastStage : MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardLastStage);
			UILobby_BattleRoom_Info roomInfo = OpenPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();
			if (roomInfo != null)
			{
				roomInfo.SetNormalRoomInfo(iStageNo);
			}
			ClosePanel(G_ID.LOBBY);
			break;
		}
		case eFirstOpenType.eNextStage:
		{
			OpenPanel(G_ID.LOBBY_MAP);
			int iStageNo2 = ((MonoSingleton<TempStorage>.Instance.DifficultyType == eStageType.eNormal) ? MonoSingleton<UserInfo>.Instance.CharStageInfo.iLastStage : MonoSingleton<UserInfo>.Instance.CharStageInfo.iHardLastStage);
			// A last stage that is a multiple of 20 and already cleared is shown again rather than
			// advanced: last 40 with 40 cleared shows 40, while last 39 shows 40.
			if (iStageNo2 % 20 == 0 && MonoSingleton<UserInfo>.Instance.CharStageInfo.iClearStage >= iStageNo2)
			{
				UILobby_BattleRoom_Info roomInfo = OpenPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();
				if (roomInfo != null)
				{
					roomInfo.SetNormalRoomInfo(iStageNo2);
				}
			}
			else
			{
				UILobby_BattleRoom_Info roomInfo = OpenPanel(G_ID.LOBBY_BATTLEROOM_INFO).GetComponent<UILobby_BattleRoom_Info>();
				if (roomInfo != null)
				{
					roomInfo.SetNormalRoomInfo(iStageNo2 + 1);
				}
			}
			ClosePanel(G_ID.LOBBY);
			break;
		}
		case eFirstOpenType.eChar:
		{
			// The caller G_ID is one of two raw enum values, chosen by IsLobby.
			G_ID gid3 = (G_ID)(MonoSingleton<TempStorage>.Instance.IsLobby ? 30 : 31);
			OpenPanel(G_ID.LOBBY_CHARACTER_INFO, gid3);
			ClosePanel(G_ID.LOBBY);
			break;
		}
		case eFirstOpenType.eMerc:
		{
			G_ID gid2 = (G_ID)(MonoSingleton<TempStorage>.Instance.IsLobby ? 30 : 31);
			OpenPanel(G_ID.LOBBY_MERCENARY_INFO, gid2);
			ClosePanel(G_ID.LOBBY);
			break;
		}
		case eFirstOpenType.ePvP:
			OpenPanel(G_ID.LOBBY_BATTLE_PVP);
			ClosePanel(G_ID.LOBBY);
			break;
		case eFirstOpenType.eTower:
			OpenPanel(G_ID.LOBBY_BATTLE_INFINITE_TOWER);
			ClosePanel(G_ID.LOBBY);
			break;
		case eFirstOpenType.eFriend:
			OpenPanel(G_ID.LOBBY_FRIEND, G_ID.LOBBY);
			ClosePanel(G_ID.LOBBY);
			break;
		}
	}

	public void SetAtlasTexture(AtlasName atlas, Action callback = null)
	{
		StartCoroutine(SetAtlasTexture_Coroutine(atlas, callback));
	}

	/// <summary>
	/// Waits for ResourceManager to load the atlas texture keyed by the enum name into
	/// atlases[(int)atlas], then invokes callback if one was given.
	/// </summary>
	public IEnumerator SetAtlasTexture_Coroutine(AtlasName atlas, Action callback = null)
	{
		yield return StartCoroutine(MonoSingleton<ResourceManager>.Instance.Load_AssetBundle_AtlasTexture(atlas.ToString(), atlases[(int)atlas]));
		callback?.Invoke();
	}

	/// <summary>
	/// Lowers the shared reference count for the key. At zero or below, it clears the material
	/// texture, drops the entry and unloads assets; a missing key does nothing. Each load should be
	/// matched by one call.
	/// </summary>
	public void Remove_AtlasTexture(AtlasName atlas)
	{
		string key = atlas.ToString();
		if (MonoSingleton<ResourceManager>.Instance.atlasTexture.ContainsKey(key))
		{
			AtlasTexture atlasTexture = MonoSingleton<ResourceManager>.Instance.atlasTexture[key];
			atlasTexture.refCount--;
			if (atlasTexture.refCount <= 0)
			{
				atlases[(int)atlas].spriteMaterial.mainTexture = null;
				atlasTexture.tex = null;
				MonoSingleton<ResourceManager>.Instance.atlasTexture.Remove(key);
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
		}
	}

	/// <summary>
	/// Clears every atlas material's main texture when the application quits.
	/// </summary>
	private void OnApplicationQuit()
	{
		for (int i = 0; i < atlases.Length; i++)
		{
			atlases[i].spriteMaterial.mainTexture = null;
		}
	}
}
