/*
 * Loads player skill conditions into one static dictionary that every instance shares. Both
 * lookups scan all values in turn and return the first row that matches the job together with
 * either the skill or the learn level, or null when no row matches.
 */
using System.Collections.Generic;

/// <summary>
/// A skill a player job learns at nLearnLev.
/// </summary>
public class PlayerConditionInfo
{
	public int		nIndex;
	public byte		byJob;
	public short	nSkillIndex;
	public short	nLearnLev;
}

public class PlayerConditionTable : TableBase
{
	private static Dictionary<int, PlayerConditionInfo> _dic = new Dictionary<int, PlayerConditionInfo>();

	public static PlayerConditionInfo GetPlayerCondition(short skillIndex, int job)
	{
		foreach (PlayerConditionInfo info in _dic.Values)
		{
			// byJob widens to int, so a job outside 0 to 255 never matches.
			if (info.nSkillIndex == skillIndex && info.byJob == job)
			{
				return info;
			}
		}
		return null;
	}

	public static PlayerConditionInfo GetPlayerCondition_ByLearnLv(int learnLev, int job)
	{
		foreach (PlayerConditionInfo info in _dic.Values)
		{
			if (info.nLearnLev == learnLev && info.byJob == job)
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
			PlayerConditionInfo info = new PlayerConditionInfo();
			info.nIndex = r.Int();
			info.byJob = r.Byte();
			info.nSkillIndex = r.Short();
			info.nLearnLev = r.Short();
			AddFirst(_dic, info.nIndex, info);
		});
	}
}
