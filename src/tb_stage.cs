/*
 * Parses stage rows from tab-separated text into a static dictionary keyed by Index, but looks
 * them up by stage number and mode rather than by that key. Load clears the dictionary and skips
 * two header lines. Each row needs twelve columns: six scalars, five mob indices and then
 * infoIndex.
 */
using System;
using System.Collections.Generic;

public class StageInfo
{
    public short    Index;
    public short    nStageNum;
    public byte     byModeIndex;
    public short    nMainThema;
    public byte     nSubThema;
    public int      exp;
    public short[]  mobIndex = new short[5];
    public short	infoIndex;
}

public class tb_stage : TableBase
{
	private static Dictionary<short, StageInfo> _dic = new Dictionary<short, StageInfo>();

    /// <summary>
    /// Scans every row for matching nStageNum and byModeIndex and returns the first match in
    /// enumeration order. A miss is logged and returns null.
    /// </summary>
    public static StageInfo GetStageInfo( short stageNum, byte type )
    {
        Dictionary<short, StageInfo>.ValueCollection.Enumerator iter = _dic.Values.GetEnumerator();

        while (iter.MoveNext())
        {
            StageInfo info = iter.Current;

            if (info.nStageNum == stageNum)
            {
                if (info.byModeIndex == type)
                {
                    return info;
                }
            }
        }

        LogManager.LogError("[tb_stage] GetStageInfo | StageNum : {0}, Type : {1}", stageNum, type);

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
				
				StageInfo info = new StageInfo();
				
				string[] token = line.Split('\t');
				int n = 0;
				if (token.Length > 0)
				{
					info.Index					= short.Parse(token[n++]);
                    info.nStageNum = short.Parse(token[n++]);
                    info.byModeIndex = byte.Parse(token[n++]);
                    info.nMainThema = short.Parse(token[n++]);
                    info.nSubThema = byte.Parse(token[n++]);
                    info.exp = int.Parse(token[n++]);

                    // Columns 6 to 10 hold the five mob indices, and infoIndex follows in column
                    // 11.
                    for (int i = 0; i < 5; ++i)
                    {
                        info.mobIndex[i] = short.Parse(token[n++]);
                    }

					info.infoIndex				= short.Parse(token[n++]);
					
                    // Rows with a repeated Index are dropped, keeping the first.
                    if (!_dic.ContainsKey(info.Index))
					{
						_dic.Add(info.Index, info);
					}
				}
			}
		}
	}
}
