/*
 * Loads tip texts from tab-separated lines, after two header lines, into a dictionary keyed by
 * short id, and exposes that dictionary through GetTable. There is no per-id getter, so callers
 * read or enumerate the table directly.
 */
using System;
using System.Collections.Generic;

public class tipInfo
{
    public short nID;
    public string szText;
}

public class tb_tip_text : TableBase
{
    private static Dictionary<short, tipInfo> _dic = new Dictionary<short, tipInfo>();

    /// <summary>
    /// Returns the dictionary itself, so a later Load clears and refills the same object callers
    /// hold.
    /// </summary>
    public static Dictionary<short, tipInfo> GetTable
    {
        get { return _dic; }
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

                tipInfo info = new tipInfo();

                string[] token = line.Split('\t');
                int n = 0;
                if (token.Length > 0)
                {
                    // Each row uses only its first two cells: the id and then the tip text.
                    info.nID = short.Parse(token[n++]);
                    info.szText = token[n++];

                    // A repeated id keeps the first tip.
                    if (!_dic.ContainsKey(info.nID))
                    {
                        _dic.Add(info.nID, info);
                    }
                }
            }
        }
    }
}
