using System.Collections.Generic;

/// <summary>
/// The items a mercenary wears, indexed by SlotType (cap, chest, pants, shoes, gloves, weapon).
/// </summary>
public class LookInfo
{
	public int		index;
	public int[]	parts = new int[6];
}

public class LookTable : TableBase
{
	private Dictionary<int, LookInfo> _dic = new Dictionary<int, LookInfo>();

	public LookInfo GetLookInfo(int index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			LookInfo info = new LookInfo();
			info.index = r.Int();
			for (int i = 0; i < info.parts.Length; ++i)
			{
				info.parts[i] = r.Int();
			}
			AddFirst(_dic, info.index, info);
		});
	}
}
