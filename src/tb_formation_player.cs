using System.Collections.Generic;

/// <summary>
/// Tiles for the units of each tactics group (1 to 3): unitCell[tactics - 1][n].
/// </summary>
public class FormationInfo_Player
{
	public int[][]	unitCell = new int[3][];
}

/// <summary>
/// Rows: the unit counts of the three tactics groups, then that many tiles for group 1, for
/// group 2 and for group 3.
/// </summary>
public class tb_formation_player : TableBase
{
	private static Dictionary<int, FormationInfo_Player> _dic = new Dictionary<int, FormationInfo_Player>();

	public static FormationInfo_Player GetFormation(byte[] unitCount)
	{
		return Find(_dic, GetKey(unitCount));
	}

	private static int GetKey(byte[] count)
	{
		return count[0] * 100 + count[1] * 10 + count[2];
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			byte[] count = { r.Byte(), r.Byte(), r.Byte() };
			FormationInfo_Player info = new FormationInfo_Player();
			for (int t = 0; t < 3; ++t)
			{
				info.unitCell[t] = new int[count[t]];
				for (int i = 0; i < count[t]; ++i)
				{
					info.unitCell[t][i] = r.Int();
				}
			}
			AddFirst(_dic, GetKey(count), info);
		});
	}
}
