using System.Collections.Generic;

/// <summary>
/// A battle buff for sale: nBuffOption is an EffectType value, 0 for the random box.
/// </summary>
public class NormalShopInfo
{
	public int		nIndex;
	public short	nBuffOption;
	public short	nBuffValue;
	public int		nPrice;
}

public class NormalShopTable : TableBase
{
	private static Dictionary<int, NormalShopInfo> _dic = new Dictionary<int, NormalShopInfo>();

	public static Dictionary<int, NormalShopInfo> GetDictionary { get { return _dic; } }

	public static NormalShopInfo GetNormalShopInfo(int index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			NormalShopInfo info = new NormalShopInfo();
			info.nIndex = r.Int();
			info.nBuffOption = r.Short();
			info.nBuffValue = r.Short();
			info.nPrice = r.Int();
			AddFirst(_dic, info.nIndex, info);
		});
	}
}
