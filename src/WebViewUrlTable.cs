using System.Collections.Generic;

/// <summary>
/// A web page the options panel opens; index is a WEBVIEW_DATA_IDX value and use (0 or 1) enables
/// its button.
/// </summary>
public class WebViewUrlInfo
{
	public int		index;
	public bool		use;
	public string	url;
}

public class WebViewUrlTable : TableBase
{
	private Dictionary<int, WebViewUrlInfo> _dic = new Dictionary<int, WebViewUrlInfo>();

	public Dictionary<int, WebViewUrlInfo> GetDictionary { get { return _dic; } }

	// null for an unknown index.
	public string GetWebViewUrl(int index)
	{
		WebViewUrlInfo info = Find(_dic, index);
		return info != null ? info.url : null;
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			WebViewUrlInfo info = new WebViewUrlInfo();
			info.index = r.Int();
			info.use = r.Bool();
			info.url = r.Str();
			AddFirst(_dic, info.index, info);
		});
	}
}
