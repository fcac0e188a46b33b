// Stand-in for the UI toolkit (NGUI): BetterList and the grid/table containers that lay out their active children.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BetterList<T>
{
	public T[] buffer = new T[8];
	public int size;
	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }
	public void Add(T item) { if (size == buffer.Length) Array.Resize(ref buffer, size * 2); buffer[size++] = item; }
	public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; ++i) yield return buffer[i]; }
}

public class UIWidgetContainer : MonoBehaviour
{
	public enum Sorting { None, Alphabetic }
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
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
		for (int i = 0; i < transform.childCount; ++i) {
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) l.Add(t);
		}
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
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f, cellHeight = 200f;
	public int maxPerLine;

	// Setting it asks for name order, ascending or descending.
	public bool Ascending { get { return !mDescending; } set { mDescending = !value; sorting = Sorting.Alphabetic; } }

	protected void Start() { Reposition(); }

	public Transform GetChild(int index)
	{
		BetterList<Transform> l = GetChildList();
		return index < l.size ? l[index] : null;
	}

	public void Reposition()
	{
		BetterList<Transform> l = GetChildList();
		for (int i = 0; i < l.size; ++i) {
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			if (arrangement == Arrangement.Vertical) { int s = x; x = y; y = s; }
			l[i].localPosition = new Vector3(cellWidth * x, -cellHeight * y, l[i].localPosition.z);
		}
	}
}

public class UITable : UIWidgetContainer
{
	public enum Direction { Down, Up }
	public int columns;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;

	protected void Start() { Reposition(); }

	// Rows of `columns` children (one row when 0), each child as large as its widget.
	public void Reposition()
	{
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform t in GetChildList()) {
			UIWidget w = t.GetComponent<UIWidget>();
			Vector2 size = w != null ? w.localSize : Vector2.zero;
			t.localPosition = new Vector3(x, direction == Direction.Down ? -y : y, t.localPosition.z);
			x += size.x + padding.x;
			rowHeight = Mathf.Max(rowHeight, size.y + padding.y);
			if (++col >= columns && columns > 0) { col = 0; x = 0f; y += rowHeight; rowHeight = 0f; }
		}
	}
}
