using System.Collections.Generic;

public class IntroMovieInfo
{
	public int		index;
	public string	text;
}

/// <summary>
/// The lines the intro shows, in table order. Rows: index, text.
/// </summary>
public class IntroMovieTable : TableBase
{
	private Dictionary<int, IntroMovieInfo> _dic = new Dictionary<int, IntroMovieInfo>();

	public Dictionary<int, IntroMovieInfo> GetDictionary { get { return _dic; } }

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			IntroMovieInfo info = new IntroMovieInfo();
			info.index = r.Int();
			info.text = r.Str();
			AddFirst(_dic, info.index, info);
		});
	}
}
