using System.Collections.Generic;

/// <summary>
/// A skill's shown name and tooltip text (a format with the skill value as {0}).
/// </summary>
public class SkillToolTipInfo
{
	public short	nIndex;
	public string	strName;
	public string	strNote;
}

/// <summary>
/// TableType names it SkillTooltipTable. Rows: skill index, name, tooltip.
/// </summary>
public class SkillToolTipTable : TableBase
{
	private Dictionary<short, SkillToolTipInfo> _dic = new Dictionary<short, SkillToolTipInfo>();

	public SkillToolTipInfo GetSkillToolTipInfo(short index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			SkillToolTipInfo info = new SkillToolTipInfo();
			info.nIndex = r.Short();
			info.strName = r.Str();
			info.strNote = r.Str();
			AddFirst(_dic, info.nIndex, info);
		});
	}
}
