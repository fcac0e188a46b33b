using System.Collections.Generic;

/// <summary>
/// One monster wave of tb_mob_leveled: the formation group it stands in and its monster indices.
/// </summary>
public class BatchInfo
{
	public int groupID;
	public List<int> listMonster = new List<int>();
}
