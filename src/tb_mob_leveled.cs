using System.Collections.Generic;

/// <summary>
/// Monster waves: batch index, formation group, then the monster indices to the end of the row
/// (0 is an empty spot).
/// </summary>
public class tb_mob_leveled : TableBase
{
	private static Dictionary<int, BatchInfo> _dic = new Dictionary<int, BatchInfo>();

	public static BatchInfo GetMonsterBatchInfo(int index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			int index = r.Int();
			BatchInfo info = new BatchInfo();
			info.groupID = r.Int();
			while (r.HasMore)
			{
				int monster = r.Int();
				if (monster > 0)
				{
					info.listMonster.Add(monster);
				}
			}
			AddFirst(_dic, index, info);
		});
	}
}
