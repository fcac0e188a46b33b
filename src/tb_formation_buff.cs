using System.Collections.Generic;

/// <summary>
/// The three options of a formation: optionID is an EffectType value, optionValue[option] its
/// value for mercenary levels 1 to 10.
/// </summary>
public class FormationBuffInfo
{
	public byte			index;
	public short[]		optionID = new short[3];
	public short[][]	optionValue = new short[3][];
}

public class tb_formation_buff : TableBase
{
	private static Dictionary<byte, FormationBuffInfo> _dic = new Dictionary<byte, FormationBuffInfo>();

	public static FormationBuffInfo GetFormationBuffInfo(byte index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			FormationBuffInfo info = new FormationBuffInfo();
			info.index = r.Byte();
			for (int o = 0; o < 3; ++o)
			{
				info.optionID[o] = r.Short();
				info.optionValue[o] = new short[10];
				for (int lv = 0; lv < 10; ++lv)
				{
					info.optionValue[o][lv] = r.Short();
				}
			}
			AddFirst(_dic, info.index, info);
		});
	}
}
