/*
 * Parses a tab-separated skill table into SkillInfo rows, each carrying two sub-effects, and
 * serves them by index. Load clears the shared static dictionary and skips two header lines. It
 * then reads each row's fields through a running column counter, so the column order must match
 * exactly. GetSkillInfo logs an error and returns null for an unknown index.
 */
using System;
using System.Collections.Generic;

public class SubSkillData
{
    public EffectType   tType;
    public byte         nDuration;
    public short[]      nValue = new short[ 5 ];
}

public class SkillInfo
{
    public short nIndex;
    public short nIconID;
    public byte scene_type;
    public SkillType    tSkillType;
    public TargetType   tTargetType;
    public AttackRangeType tAttackRange;
    public SkillRangeType  tSkillRange;
    public int nCoolTime;
    public int[] nValue = new int[5];

    public short nSubSkillRate;
    /// <summary>
    /// Both slots stay null until Load fills them.
    /// </summary>
    public SubSkillData [] cSubSkill = new SubSkillData[ 2 ];
}

public class tb_skill : TableBase
{
	private static Dictionary<short, SkillInfo> _dic = new Dictionary<short, SkillInfo>();

    public static SkillInfo GetSkillInfo(short index)
    {
        SkillInfo skillInfo = null;
		
		if (_dic.TryGetValue(index, out skillInfo))
		{
            return skillInfo;
		}

        // A miss is logged with the requested index before null is returned.
        LogManager.LogError("[tb_skill] GetSkillInfo | Index : {0}", index);

		return null;
	}
	
	public override void Load(string fileName)
	{
		_dic.Clear();
		
		using (System.IO.StringReader sr = new System.IO.StringReader(fileName))
		{
			// skip first 2 lines
			string line = sr.ReadLine();
			line = sr.ReadLine();
			
			while (true) 
			{
				line = sr.ReadLine();
				if (line == null) // End Of File
					break;
				
                SkillInfo info = new SkillInfo();
                
				string[] token = line.Split('\t');
				int n = 0;
				if (token.Length > 0)
				{
					info.nIndex						= short.Parse(token[n++]);
                    info.nIconID                    = short.Parse(token[n++]);
                    info.scene_type                 = byte.Parse(token[n++]);
                    // Enum.Parse accepts a member name or numeric text, is case-sensitive, and
                    // throws ArgumentException for anything else.
                    info.tSkillType                 = (SkillType)Enum.Parse(typeof(SkillType), token[n++]);
                    info.tTargetType                = (TargetType)Enum.Parse(typeof(TargetType), token[n++]);
                    info.tAttackRange               = (AttackRangeType)Enum.Parse(typeof(AttackRangeType), token[n++]);
                    info.tSkillRange                = (SkillRangeType)Enum.Parse(typeof(SkillRangeType), token[n++]);
                    info.nCoolTime                  = int.Parse(token[n++]);

                    // Columns 8 to 12 fill nValue, and column 13 is the sub-skill rate.
                    for (int i = 0; i < 5; ++i)
                    {
                        info.nValue[i]              = int.Parse(token[n++]);
                    }

                    info.nSubSkillRate              = short.Parse(token[n++]);

                    // Each sub-skill takes seven consecutive columns: effect type, duration and
                    // five values. Sub-skill 0 reads columns 14 to 20 and sub-skill 1 reads
                    // columns 21 to 27, so a row has 28 columns.
                    for (int i = 0; i < 2; ++i )
                    {
                        info.cSubSkill[i] = new SubSkillData();

                        info.cSubSkill[i].tType = (EffectType)Enum.Parse(typeof(EffectType), token[n++]);

                        info.cSubSkill[i].nDuration = byte.Parse(token[n++]);

                        for ( int j = 0; j < 5;++j)
                        {
                            info.cSubSkill[i].nValue[j] = short.Parse(token[n++]);
                        }
                    }
                    
					// A repeated index keeps the first row.
					if (!_dic.ContainsKey(info.nIndex))
					{
                        _dic.Add(info.nIndex, info);
					}
				}
			}
		}
	}
}
