/*
 * Loads team-skill rows from tab-separated text into a static dictionary keyed by a byte index,
 * and looks them up either by that index or by category and position. Load clears the dictionary
 * and skips two header lines before parsing, so lookups reflect only the latest load.
 */
using System.Collections.Generic;

public class TeamSkillInfo
{
    public byte index;
    public byte category;
    public short effectID;
    public byte position;
    public int nameID;
    /// <summary>
    /// effectValue is filled from columns 3 to 7 and rqGem from columns 8 to 12.
    /// </summary>
    public double[] effectValue = new double[5];
    public short[] rqGem = new short[5];
}

public class tb_skill_team : TableBase
{
	private static Dictionary<byte, TeamSkillInfo> _dic = new Dictionary<byte, TeamSkillInfo>();

    /// <summary>
    /// Scans all rows and returns the first one, in enumeration order, that matches both category
    /// and position, or null.
    /// </summary>
    public static TeamSkillInfo GetTeamSkillInfo(byte caterogy, byte pos)
    {
        Dictionary<byte, TeamSkillInfo>.ValueCollection.Enumerator iter = _dic.Values.GetEnumerator();

        while (iter.MoveNext())
        {
            TeamSkillInfo info = iter.Current;

            if (info.category == caterogy)
            {
                if (info.position == pos)
                {
                    return info;
                }
            }
        }
        return null;
	}

    /// <summary>
    /// Keyed lookup that returns null on a miss.
    /// </summary>
    public static TeamSkillInfo GetTeamSkillInfo( byte index )
    {
        TeamSkillInfo teamSkillInfo = null;

        if ( _dic.TryGetValue( index, out teamSkillInfo ) )
        {
            return teamSkillInfo;
        }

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
				
				TeamSkillInfo info = new TeamSkillInfo();

				string[] token = line.Split('\t');
				int n = 0;
				if (token.Length > 0)
				{
                    // Because the key is a byte, indexes are limited to 0 to 255, and byte.Parse
                    // throws OverflowException for larger text.
                    info.index          = byte.Parse(token[n++]);
                    info.category       = byte.Parse(token[n++]);
                    info.effectID       = short.Parse(token[n++]);

                    for ( int i = 0; i < 5; ++i)
                    {
                        info.effectValue[i] = double.Parse( token[n++] ) ;
                    }

                    for ( int i = 0; i < 5; ++i)
                    {
                        info.rqGem[i]       = short.Parse( token[n++] ) ;
                    }
                    
                    // position and nameID are read last, from columns 13 and 14, even though they
                    // are declared before the arrays, so a row needs 15 columns.
                    info.position       = byte.Parse( token[ n++ ] );
                    info.nameID         = int.Parse( token[ n++ ] );

					if (!_dic.ContainsKey(info.index))
					{
						_dic.Add(info.index, info);
					}
				}
			}
		}
	}
}
