using System.Collections.Generic;

/// <summary>
/// Words the chat masks. Rows: index, word (a regular expression).
/// </summary>
public class FilteringTable : TableBase
{
	private Dictionary<int, string> _dic = new Dictionary<int, string>();

	public Dictionary<int, string> GetDictionary { get { return _dic; } }

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			int index = r.Int();
			AddFirst(_dic, index, r.Str());
		});
	}
}
