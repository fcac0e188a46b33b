/*
 * Holds a product catalogue parsed from tab-separated text and answers lookups into it. Load
 * clears the shared static dictionary, skips two header lines and turns each remaining line into
 * one ShopInfo keyed by its first column, so every lookup sees only the latest load.
 * GetShopInfo(short) is a keyed lookup, while the tab-and-product overload scans every row.
 * GetShopTable hands out the dictionary itself.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One row of the table, with fields in the same order as the columns Load reads: nIndex comes from
/// column 0 and szMoney_img_id from column 18, so a row has 19 columns.
/// </summary>
public class ShopInfo
{
    public short	nIndex;
    public byte     byTab;
    public byte     product_id;
    public byte     byProduct_type;
    public byte     byMoney_type;
    public double   nMoney_amount;
    public int      nProvide_amount;
    public short    nMerc_template_id; 
    public short    nItem_template_id_01;
    public short    nItem_template_id_02;	
    public short    nItem_template_id_03;
    public int      nBonus_amount;
    public int      nDiscount_amount;
    public string   szProductId;
    public byte     byGrade_Min;
    public byte     byGrade_Max;
    public int      nProduct_name_id;
    public string   szProduct_img_id;
    public string   szMoney_img_id;
}

public class tb_shop : TableBase
{
    private static Dictionary<short, ShopInfo> _dic = new Dictionary<short, ShopInfo>();
    /// <summary>
    /// Returns the shared dictionary itself, not a copy, so its contents change under any caller
    /// when Load runs again.
    /// </summary>
    public static Dictionary<short, ShopInfo> GetShopTable { get { return _dic; } }

    /// <summary>
    /// Returns null when no row has this index.
    /// </summary>
    public static ShopInfo GetShopInfo(short index)
    {
        ShopInfo shopInfo = null;

        if (_dic.TryGetValue(index, out shopInfo))
        {
            return shopInfo;
        }

        return null;
    }

    /// <summary>
    /// Returns the first row, in dictionary enumeration order, whose tab and product id both match,
    /// or null when none does.
    /// </summary>
    public static ShopInfo GetShopInfo(byte tab, byte productID)
    {
        Dictionary<short, ShopInfo>.ValueCollection.Enumerator iter = _dic.Values.GetEnumerator();
        while (iter.MoveNext())
        {
            ShopInfo info = iter.Current;
            if (info.byTab == tab && info.product_id == productID)
            {
                return info;
            }
        }

        return null;
    }

    public override void Load(string fileName)
    {
        // Clearing first makes a reload replace the previous rows instead of merging with them.
        _dic.Clear();

        // The argument is read as the table text itself, not opened as a path.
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

                ShopInfo info = new ShopInfo();

                // A row with fewer than 19 cells makes token[n++] throw IndexOutOfRangeException,
                // and a non-numeric cell makes Parse throw FormatException; either ends the load,
                // and the rows already added stay in the dictionary.
                string[] token = line.Split('\t');
                int n = 0;
                if (token.Length > 0)
                {
                    info.nIndex					= short.Parse(token[n++]);
                    info.byTab                  = byte.Parse(token[n++]);
                    info.product_id             = byte.Parse(token[n++]);
                    info.byProduct_type         = byte.Parse(token[n++]);
                    info.byMoney_type           = byte.Parse(token[n++]);
                    info.nMoney_amount          = double.Parse(token[n++]);
                    info.nProvide_amount        = int.Parse(token[n++]);
                    info.nMerc_template_id      = short.Parse(token[n++]); 
                    info.nItem_template_id_01   = short.Parse(token[n++]);
                    info.nItem_template_id_02   = short.Parse(token[n++]);
                    info.nItem_template_id_03   = short.Parse(token[n++]);
                    info.nBonus_amount          = int.Parse(token[n++]);
                    info.nDiscount_amount		= int.Parse(token[n++]);
                    info.szProductId			= token[n++];
                    info.byGrade_Min			= byte.Parse(token[n++]);
                    info.byGrade_Max			= byte.Parse(token[n++]);
                    info.nProduct_name_id		= int.Parse(token[n++]);
                    info.szProduct_img_id       = token[n++];
                    info.szMoney_img_id         = token[n++];

                    // When two rows share an index, the first stays and later ones are dropped
                    // without notice.
                    if (!_dic.ContainsKey(info.nIndex))
                    {
                        _dic.Add(info.nIndex, info);
                    }
                }
            }
        }
    }
}
