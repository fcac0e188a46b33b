using System.Collections.Generic;

/// <summary>
/// A monster formation: the tile of each monster of a wave, in wave order.
/// </summary>
public class FormationInfo_Mob
{
	public int			groupID;
	public List<int>	cellList = new List<int>();
}

/// <summary>
/// Rows: group id, then the tiles to the end of the row.
/// </summary>
public class tb_formation_mob : TableBase
{
	private static Dictionary<int, FormationInfo_Mob> _dic = new Dictionary<int, FormationInfo_Mob>();

	public static FormationInfo_Mob GetFormation(int groupID)
	{
		return Find(_dic, groupID);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			FormationInfo_Mob info = new FormationInfo_Mob();
			info.groupID = r.Int();
			while (r.HasMore)
			{
				info.cellList.Add(r.Int());
			}
			AddFirst(_dic, info.groupID, info);
		});
	}
}
