using System.Collections.Generic;

/// <summary>
/// A PvP grade for duel points from minPoint to maxPoint; maxRank above 0 limits it to the top
/// ranks up to that one.
/// </summary>
public class DuelGradeInfo
{
	public int		grade;
	public string	name;
	public int		minPoint;
	public int		maxPoint;
	public int		maxRank;
}

public class DuelGradeTable : TableBase
{
	private static Dictionary<short, DuelGradeInfo> _dic = new Dictionary<short, DuelGradeInfo>();

	public static Dictionary<short, DuelGradeInfo> GetDictionary { get { return _dic; } }

	// The first row, in table order, whose points and rank limit fit; null if none does.
	public static DuelGradeInfo GetDuelGrade(int point, int rank)
	{
		foreach (DuelGradeInfo info in _dic.Values)
		{
			if (point >= info.minPoint && point <= info.maxPoint && (info.maxRank <= 0 || (rank > 0 && rank <= info.maxRank)))
			{
				return info;
			}
		}
		return null;
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			DuelGradeInfo info = new DuelGradeInfo();
			info.grade = r.Short();
			info.name = r.Str();
			info.minPoint = r.Int();
			info.maxPoint = r.Int();
			info.maxRank = r.Int();
			AddFirst(_dic, (short)info.grade, info);
		});
	}
}
