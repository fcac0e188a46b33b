using System.Collections.Generic;

/// <summary>
/// The texts of the translation table that TableManager loads. Rows: text id, text.
/// </summary>
public static class TextTranslation
{
	private static Dictionary<int, string> _dic = new Dictionary<int, string>();

	public static void LoadTable(string text)
	{
		_dic.Clear();

		TableBase.ReadRows(text, r =>
		{
			int id = r.Int();
			TableBase.AddFirst(_dic, id, r.Str());
		});
	}

	public static string GetText(T_ID id)
	{
		return GetText((int)id);
	}

	// An id with no text gives an empty string.
	public static string GetText(int id)
	{
		string text;
		return _dic.TryGetValue(id, out text) ? text : string.Empty;
	}
}
