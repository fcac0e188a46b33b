/*
 * Maps integer ids to item name strings parsed from tab-separated text after two header lines.
 * GetItemName returns string.Empty for an unknown id, so callers never get null.
 */
using System;
using System.Collections.Generic;

public class tb_text_item : TableBase
{
    private static Dictionary<int, string> _dic = new Dictionary<int, string>();

    public static string GetItemName(int id)
    {
        string name = null;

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
                    // A row needs at least two cells; the name is kept as raw text, and any cells
                    // after the second are ignored.
                    int id = int.Parse(token[n++]);
                    string name = token[n++];

                    // The first row for an id wins, and later duplicates are skipped.
                    if (!_dic.ContainsKey(id))
                    {
                        _dic.Add(id, name);
                    }
                }
            }
        }
    }
}
