using System.Collections.Generic;

/// <summary>
/// One step of a mission. nMissionType / 100 is its category (byTab); the text ids point into the
/// translation table.
/// </summary>
public class MissionInfo
{
	public int		nIndex;
	public int		nMissionType;
	public byte		byTab;
	public byte		byCurrent_Step;
	public byte		byObjective_type;
	public int		nObjective_id;
	public int		nMission_Amount;
	public byte		byRewardType;
	public int		nReward_Amount;
	public int		nName_Id;
	public int		nSbuject_Id;
}

public class tb_mission : TableBase
{
	private static Dictionary<int, MissionInfo> _dic = new Dictionary<int, MissionInfo>();

	public static Dictionary<int, MissionInfo> GetDictionary { get { return _dic; } }

	// The row of that mission type and step, or null.
	public static MissionInfo GetMissionInfo_MissionType(int type, int step)
	{
		foreach (MissionInfo info in _dic.Values)
		{
			if (info.nMissionType == type && info.byCurrent_Step == step)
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
			MissionInfo info = new MissionInfo();
			info.nIndex = r.Int();
			info.nMissionType = r.Int();
			info.byTab = r.Byte();
			info.byCurrent_Step = r.Byte();
			info.byObjective_type = r.Byte();
			info.nObjective_id = r.Int();
			info.nMission_Amount = r.Int();
			info.byRewardType = r.Byte();
			info.nReward_Amount = r.Int();
			info.nName_Id = r.Int();
			info.nSbuject_Id = r.Int();
			AddFirst(_dic, info.nIndex, info);
		});
	}
}
