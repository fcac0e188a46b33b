using System.Collections.Generic;

/// <summary>
/// Gold a promotion costs for a mercenary of that grade and rarity.
/// </summary>
public class PromoteInfo
{
	public int		nIndex;
	public byte		byGrade;
	public byte		byRarity;
	public int		nRq_gold;
}

public class tb_promote : TableBase
{
	private static Dictionary<int, PromoteInfo> _dic = new Dictionary<int, PromoteInfo>();

	public static Dictionary<int, PromoteInfo> GetDictionary { get { return _dic; } }

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			PromoteInfo info = new PromoteInfo();
			info.nIndex = r.Int();
			info.byGrade = r.Byte();
			info.byRarity = r.Byte();
			info.nRq_gold = r.Int();
			AddFirst(_dic, info.nIndex, info);
		});
	}
}
