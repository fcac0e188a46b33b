using System.Collections.Generic;

/// <summary>
/// How a sub-skill effect shows: buff or debuff, where its effect sits, the effect name ("-" for
/// none).
/// </summary>
public class SubSkillInfo
{
	public EffectType		tType;
	public BuffType			tBuffType;
	public EffectPosition	tPos;
	public string			strEffectName;
}

public class SubSkillTable : TableBase
{
	private Dictionary<EffectType, SubSkillInfo> _dic = new Dictionary<EffectType, SubSkillInfo>();

	public SubSkillInfo GetSubSkillInfo(EffectType tType)
	{
		return Find(_dic, tType);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			SubSkillInfo info = new SubSkillInfo();
			info.tType = r.Enum<EffectType>();
			info.tBuffType = r.Enum<BuffType>();
			info.tPos = r.Enum<EffectPosition>();
			info.strEffectName = r.Str();
			AddFirst(_dic, info.tType, info);
		});
	}
}
