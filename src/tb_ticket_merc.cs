/*
 * Reads mercenary ticket rows from tab-separated text and returns them by id. Each row has seven
 * columns: id, provide type, a single template id, a GUI text type, an objective id, and a minimum
 * and a maximum level.
 */
using System;
using System.Collections.Generic;

public class MercTicketInfo
{
    public short id;
    public byte  provideType;
    public short templateID;
    public byte gui_text_type;
    public int objective_id;
    public byte  minLev;
    public byte  maxLev;    
}

public class tb_ticket_merc : TableBase
{
    private static Dictionary<short, MercTicketInfo> _dic = new Dictionary<short, MercTicketInfo>();
    
    /// <summary>
    /// The int id is narrowed to short to match the key, and a miss returns null.
    /// </summary>
    public static MercTicketInfo GetMercTicketInfo(int id)
    {
        MercTicketInfo info;

        if (_dic.TryGetValue((short)id, out info))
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

                MercTicketInfo info = new MercTicketInfo();

                string[] token = line.Split('\t');
                int n = 0;
                if (token.Length > 0)
                {
                    // Cells are read in the same order as the field declarations.
                    info.id = short.Parse(token[n++]);
                    info.provideType = byte.Parse(token[n++]);
                    info.templateID = short.Parse(token[n++]);
                    info.gui_text_type = byte.Parse(token[n++]);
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
