/*
 * Reads item ticket rows from tab-separated text and returns them by id. Each row lists three
 * template ids, a text type, an objective id and a level range. Load clears the table, skips two
 * header lines and reads nine columns per row.
 */
using System;
using System.Collections.Generic;

public class ItemTicketInfo
{
    public short id;
    public byte provideType;
    public short[] templateID = new short[3];
    public byte  textType;
    public int objective_id;
    public byte  minLev;
    public byte  maxLev;
}

public class tb_ticket_item : TableBase
{
    /// <summary>
    /// Keyed by int although id is short; the id is widened on insert, so any int can be looked up
    /// but only short-range ids can be present.
    /// </summary>
    private static Dictionary<int , ItemTicketInfo> _dic = new Dictionary<int , ItemTicketInfo>();

    public static ItemTicketInfo GetItemTicketInfo(int id)
    {
        ItemTicketInfo info;
        if (_dic.TryGetValue(id, out info))
        {
            return info;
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

                ItemTicketInfo info = new ItemTicketInfo();

                string[] token = line.Split('\t');
                int n = 0;
                if (token.Length > 0)
                {
                    info.id = short.Parse(token[n++]);
                    info.provideType = byte.Parse(token[n++]);
                    // Columns 2 to 4 fill templateID, and textType follows in column 5.
                    for (int i = 0;i < 3;++i)
                    {
                        info.templateID[i] = short.Parse(token[n++]);
                    }
                    info.textType = byte.Parse(token[n++]);
                    info.objective_id = int.Parse(token[n++]);
                    info.minLev  = byte.Parse(token[n++]);
                    info.maxLev = byte.Parse(token[n++]);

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
