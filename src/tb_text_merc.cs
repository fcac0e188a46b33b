/*
 * Maps mercenary ids to a pair of name strings read from tab-separated text after two header
 * lines. Unlike the other text tables, GetMercName returns null on a miss, so callers must check
 * before reading subName or name.
 */
using System;
using System.Collections.Generic;

public class MercNameInfo
{
    public string   subName;
    public string   name;
}

public class tb_text_merc : TableBase
{
    private static Dictionary<short , MercNameInfo> _dic = new Dictionary<short , MercNameInfo>();

    public static MercNameInfo GetMercName(int id)
    {
        MercNameInfo name = null;

        // The int argument is narrowed to short to match the dictionary key.
        if (_dic.TryGetValue( (short)id, out name))
        {
            return name;
        }

        return null;
    }

    public override void Load(string fileName)
    {
        _dic.Clear();

        using (System.IO.StringReader sr = new System.IO.StringReader(fileName))
        {
            string line; 
            // skip first 2 lines
            line = sr.ReadLine();
            line = sr.ReadLine();

            while (true)
            {
                line = sr.ReadLine();
                if (line == null) // End Of File
                    break;

                MercNameInfo info = new MercNameInfo();

                string[] token = line.Split('\t');
                int n = 0;
                if (token.Length > 0)
                {
                    // Each row has three cells: the id, then subName from the second cell and name
                    // from the third.
                    short id = short.Parse(token[n++]);
                    info.subName = token[n++];
                    info.name = token[n++];

                    // A repeated id keeps the first pair of names.
                    if (!_dic.ContainsKey(id))
                    {
                        _dic.Add(id, info);
                    }
                }
            }
        }
    }
}
