/*
 * Reads tower stage definitions from tab-separated text into a static dictionary keyed by a short
 * id, and exposes them by id or as the whole dictionary. Load clears the dictionary and skips two
 * header lines. It then reads twenty-two columns per row in the same order as the field
 * declarations. GetTowerInfo logs unknown ids before returning null.
 */
using System;
using System.Collections.Generic;

public class StageTowerInfo 
{
    public short		id;
	public byte			phase_amount;
    public eRewardType  reward_type;
	public int			reward_amount;
	public short		phase_id_1st_01;
	public short		phase_id_2nd_01;
	public short		phase_id_3rd_01;
	public short		phase_id_4th_01;
	public byte			mode ;
    public short        mainTheme;
    public byte         subTheme;
	public string		reward_type_img;
	public string		map_type_img;
	public byte			boss_amount;
	public byte			boss_type;
	public int			boss_text_id;
	public byte			champ_amount;
	public byte			champ_type;
	public int			champ_text_id;
	public byte			normal_amount;
	public byte			normal_type;
	public int			normal_text_id;
}

public class tb_stage_tower : TableBase
{
	private static Dictionary<short, StageTowerInfo> _dic = new Dictionary<short, StageTowerInfo>();

    /// <summary>
    /// Returns the dictionary itself, not a copy, so a later Load clears and refills the object
    /// callers hold.
    /// </summary>
    public static Dictionary<short, StageTowerInfo> GetDictionary { get { return _dic; } }

    /// <summary>
    /// The int id is narrowed to short for the lookup because the keys are short.
    /// </summary>
    public static StageTowerInfo GetTowerInfo(int id)
	{
		StageTowerInfo info;
		if (_dic.TryGetValue((short)id, out info))
		{
			return info;
		}
		LogManager.LogError("[tb_stage_tower] GetTowerInfo | index : {0}", id);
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
				
				StageTowerInfo info = new StageTowerInfo();
				
				string[] token = line.Split('\t');
				int n = 0;
				if (token.Length > 0)
				{
                    info.id                     = short.Parse(token[n++]);
                    info.phase_amount           = byte.Parse(token[n++]);                    
                    // eRewardType accepts a member name or numeric text, and any other text
                    // throws.
                    info.reward_type            = (eRewardType)Enum.Parse(typeof(eRewardType), token[n++]);
                    info.reward_amount          = int.Parse(token[n++]);
                    info.phase_id_1st_01        = short.Parse(token[n++]);
                    info.phase_id_2nd_01        = short.Parse(token[n++]);
                    info.phase_id_3rd_01        = short.Parse(token[n++]);
                    info.phase_id_4th_01        = short.Parse(token[n++]);
                    info.mode                   = byte.Parse(token[n++]);
                    info.mainTheme              = short.Parse(token[n++]);
                    info.subTheme               = byte.Parse(token[n++]);
                    // The two image columns are stored as raw strings without checking.
                    info.reward_type_img        = token[n++];
                    info.map_type_img			= token[n++];
                    info.boss_amount            = byte.Parse(token[n++]);
                    info.boss_type              = byte.Parse(token[n++]);
                    info.boss_text_id           = int.Parse(token[n++]);
                    info.champ_amount			= byte.Parse(token[n++]);
                    info.champ_type             = byte.Parse(token[n++]);
                    info.champ_text_id          = int.Parse(token[n++]);
                    info.normal_amount          = byte.Parse(token[n++]);
                    info.normal_type            = byte.Parse(token[n++]);
                    info.normal_text_id         = int.Parse(token[n++]);
					
					// A repeated id keeps the first row.
					if (!_dic.ContainsKey(info.id))
					{
						_dic.Add(info.id, info);
					}
				}
			}
		}
	}
}
