/*
 * Exposes the battle state table and sets it to sort its children alphabetically at start.
 */
using UnityEngine;

public class UIBattle_State : MonoBehaviour {
	[SerializeField]
	private UITable _table = null;

	public UITable UITable { get { return _table; } }

	void OnDestroy()
	{
		_table = null;
	}

	private void Start()
	{
		UITable.sorting = UITable.Sorting.Alphabetic;
	}
}
