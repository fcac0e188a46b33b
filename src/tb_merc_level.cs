using System.Collections.Generic;

/// <summary>
/// One level: totalExp is the experience needed to reach it, nextExp the amount to the next one.
/// </summary>
public class ExpInfo
{
	public short	level;
	public long		totalExp;
	public int		nextExp;

	public static ExpInfo Read(TableRow r)
	{
		ExpInfo info = new ExpInfo();
		info.level = r.Short();
		info.totalExp = r.Long();
		info.nextExp = r.Int();
		return info;
	}

	// The highest level whose total the experience has reached; null below the first row.
	public static ExpInfo ByExp(Dictionary<short, ExpInfo> dic, long exp)
	{
		ExpInfo found = null;
		foreach (ExpInfo info in dic.Values)
		{
			if (info.totalExp <= exp && (found == null || info.totalExp > found.totalExp))
			{
				found = info;
			}
		}
		return found;
	}
}

public class tb_merc_level : TableBase
{
	private static Dictionary<short, ExpInfo> _dic = new Dictionary<short, ExpInfo>();

	public static ExpInfo GetExpInfo(short level)
	{
		return Find(_dic, level);
	}

	public static ExpInfo GetExpInfoByExp(long exp)
	{
		return ExpInfo.ByExp(_dic, exp);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			ExpInfo info = ExpInfo.Read(r);
			AddFirst(_dic, info.level, info);
		});
	}
}
