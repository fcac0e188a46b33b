// Stand-in for the UI toolkit (NGUI): BetterList and the grid/table containers that lay out their active children.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BetterList<T>
{
	public T[] buffer = new T[8];
	public int size;
	public void Add(T item) { if (size == buffer.Length) Array.Resize(ref buffer, size * 2); buffer[size++] = item; }
	public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; ++i) yield return buffer[i]; }
}

public class UIWidgetContainer : MonoBehaviour
{
	public enum Sorting { None, Alphabetic }
	public Sorting sorting = Sorting.None;
	protected bool mDescending;

	// Names that are numbers sort by value, others ordinally; the sort is stable.
	static int CompareNames(string a, string b)
	{
		int x, y;
		return int.TryParse(a, out x) && int.TryParse(b, out y) ? x.CompareTo(y) : string.CompareOrdinal(a, b);
	}

	public BetterList<Transform> GetChildList()
	{
		List<Transform> l = new List<Transform>();
		foreach (Transform t in transform) if (t.gameObject.activeSelf) l.Add(t);
		if (sorting == Sorting.Alphabetic) {
			l = l.OrderBy(t => t.name, Comparer<string>.Create(CompareNames)).ToList();
			if (mDescending) l.Reverse();
		}
		BetterList<Transform> b = new BetterList<Transform>();
		foreach (Transform t in l) b.Add(t);
		return b;
	}
}

public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;

	// Setting it asks for name order, ascending or descending.
	public bool Ascending { get { return !mDescending; } set { mDescending = !value; sorting = Sorting.Alphabetic; } }

	protected void Start() { Reposition(); }

	public Transform GetChild(int index)
	{
		BetterList<Transform> l = GetChildList();
		return index < l.size ? l.buffer[index] : null;
	}

	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in GetChildList()) t.localPosition = new Vector3(cellWidth * i++, 0f, t.localPosition.z);
	}
}

public class UITable : UIWidgetContainer
{
	protected void Start() { Reposition(); }

	// One row, each child as wide as its widget.
	public void Reposition()
	{
		float x = 0f;
		foreach (Transform t in GetChildList()) {
			UIWidget w = t.GetComponent<UIWidget>();
			t.localPosition = new Vector3(x, 0f, t.localPosition.z);
			if (w != null) x += w.width;
		}
	}
}
