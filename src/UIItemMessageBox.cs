/*
 * Confirmation box for item actions. Set shows the note for the given type, the item name in the
 * given colour and the cost, and keeps a callback that only OK runs. Cancel just closes the box.
 */
using System;
using UnityEngine;

public class UIItemMessageBox : MonoBehaviour
{
	[SerializeField] GameObject[] _goNote;	// by type: 0 release, 1 replace equipped item
	[SerializeField] UILabel _uiLabelItemName;
	[SerializeField] GameObject _goCost;
	[SerializeField] UILabel _uiLabelCost;

	Action<GameObject> _callBack;

	public void Set(int type, string itemName, Color color, int cost, Action<GameObject> callBack)
	{
		// A type outside the array hides every note.
		for (int i = 0; i < _goNote.Length; i++)
			_goNote[i].SetActive(i == type);

		_uiLabelItemName.text = itemName;
		_uiLabelItemName.color = color;
		// A cost of 0 or less hides the cost row, though its label is still written.
		_goCost.SetActive(cost > 0);
		_uiLabelCost.text = Utility.InsertComma(cost);
		_callBack = callBack;
	}

	public void BtnTouch_OK()
	{
		// The box closes first, then the callback receives this box's GameObject.
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.ITEMMESSAGEBOX);
		if (_callBack != null)
			_callBack(gameObject);
	}

	public void BtnTouch_Cancel()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.ITEMMESSAGEBOX);
	}
}
