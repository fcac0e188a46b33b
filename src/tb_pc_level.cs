using System.Collections.Generic;

/// <summary>
/// Player levels: the experience columns, then one stat block per job (warrior, archor, mage).
/// </summary>
public class tb_pc_level : TableBase
{
	private static Dictionary<short, ExpInfo> _dic = new Dictionary<short, ExpInfo>();
	private static Dictionary<short, SCharStatus[]> _dicStat = new Dictionary<short, SCharStatus[]>();

	public static ExpInfo GetExpInfo(short level)
	{
		return Find(_dic, level);
	}

	public static ExpInfo GetExpInfoByExp(long exp)
	{
		return ExpInfo.ByExp(_dic, exp);
	}

	/// <summary>
	/// A copy for the level and job (1 to 3), since callers change what they get; null when
	/// either is unknown.
	/// </summary>
	public static SCharStatus GetPcStat(short level, int job)
	{
		SCharStatus[] stat = Find(_dicStat, level);
		if (stat == null || job < 1 || job > stat.Length)
		{
			return null;
		}
		return stat[job - 1].Clone();
	}

	public override void Load(string fileName)
	{
		_dic.Clear();
		_dicStat.Clear();

		ReadRows(fileName, r =>
		{
			ExpInfo info = ExpInfo.Read(r);
			SCharStatus[] stat = { r.Status(), r.Status(), r.Status() };
			if (!_dic.ContainsKey(info.level))
			{
				_dic.Add(info.level, info);
				_dicStat.Add(info.level, stat);
			}
		});
	}
}
