using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Base of every table. Load gets the whole decoded text: two description lines, then one
/// TAB-separated row per line.
/// </summary>
public class TableBase
{
	public virtual void Load(string fileName)
	{
	}

	/// <summary>
	/// Calls onRow for each line after the two description lines. A short, blank or malformed row
	/// throws, which fails the whole table.
	/// </summary>
	public static void ReadRows(string text, Action<TableRow> onRow)
	{
		using (StringReader sr = new StringReader(text))
		{
			sr.ReadLine();
			sr.ReadLine();

			string line;
			while ((line = sr.ReadLine()) != null)
			{
				onRow(new TableRow(line.Split('\t')));
			}
		}
	}

	// A missing key gives the default, null for row classes.
	public static V Find<K, V>(Dictionary<K, V> dic, K key)
	{
		V value;
		dic.TryGetValue(key, out value);
		return value;
	}

	// A duplicate key keeps the first row.
	public static void AddFirst<K, V>(Dictionary<K, V> dic, K key, V value)
	{
		if (!dic.ContainsKey(key))
		{
			dic.Add(key, value);
		}
	}
}

/// <summary>
/// Reads the columns of one row in order.
/// </summary>
public class TableRow
{
	private string[] _token;
	private int _n = 0;

	public TableRow(string[] token)
	{
		_token = token;
	}

	public bool HasMore { get { return _n < _token.Length; } }

	public string Str() { return _token[_n++]; }
	public byte Byte() { return byte.Parse(Str()); }
	public short Short() { return short.Parse(Str()); }
	public int Int() { return int.Parse(Str()); }
	public long Long() { return long.Parse(Str()); }
	public double Double() { return double.Parse(Str()); }
	public bool Bool() { return Int() != 0; }
	public T Enum<T>() { return (T)System.Enum.Parse(typeof(T), Str()); }

	public SCharStatus Status()
	{
		SCharStatus st = new SCharStatus();
		st.iHp = Int();
		st.iAtk = Int();
		st.iDef = Int();
		st.iAP = Double();
		st.iCrt = Int();
		st.iCrtFactor = Int();
		return st;
	}
}
