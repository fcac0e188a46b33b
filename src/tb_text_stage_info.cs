/*
 * Maps short ids to stage description text read from tab-separated lines after two header lines.
 * GetStageInfoText returns string.Empty for an unknown id, the same value a stored empty
 * description gives.
 */
using System;
using System.Collections.Generic;

public class tb_text_stage_info : TableBase
{
    private static Dictionary<short , string> _dic = new Dictionary<short, string>();

    public static string GetStageInfoText(short id)
    {
        string name = string.Empty;

        // On a miss TryGetValue overwrites the initial string.Empty with null, so the explicit
        // return below is what yields the empty result.
        if (_dic.TryGetValue(id, out name))
        {
            return name;
        }

        return string.Empty;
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

                string[] token = line.Split('\t');
                int n = 0;
                if (token.Length > 0)
                {
                    // Only the first two cells are used; the text is stored as written.
                    short id = short.Parse(token[n++]);
                    string name = token[n++];

                    // The first text for an id is kept.
                    if (!_dic.ContainsKey(id))
                    {
                        _dic.Add(id, name);
                    }
                }
            }
        }
    }
}
