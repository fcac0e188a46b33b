/*
 * Holds upgrade bonus rows parsed from tab-separated text and returns the rate bonus for a given
 * type, rarity and upgrade count. Rows are stored by id, but GetUpgradeBonus ignores that key and
 * scans every row. It returns 0 when nothing matches.
 */
using System;
using System.Collections.Generic;

public class UpgradeBonusInfo
{
    public byte     id;
    public byte     type;
    public byte     rarity;
    public byte     upCount;
    public int      rateBonus;
}

public class tb_strengthen_bonus : TableBase
{
    private static Dictionary<byte, UpgradeBonusInfo> _dic = new Dictionary<byte, UpgradeBonusInfo>();

    /// <summary>
    /// A rarity of 0 returns 0 without scanning. Otherwise the first row matching all of type,
    /// rarity and upCount supplies rateBonus; for example, type 1, rarity 3, upCount 2 returns the
    /// bonus of the row holding exactly those three values.
    /// </summary>
    public static int GetUpgradeBonus(byte type, byte rarity, byte upCount)
    {
        if (rarity <= 0 || upCount < 0) return 0;

        Dictionary<byte, UpgradeBonusInfo>.Enumerator iter = _dic.GetEnumerator();

        while (iter.MoveNext())
        {
            UpgradeBonusInfo info = iter.Current.Value;

            if (info.type == type && info.rarity == rarity && info.upCount == upCount)
            {
                return info.rateBonus;
            }
        }

        return 0;
    }

    public override void Load(string fileName)
    {
        _dic.Clear();

        using(System.IO.StringReader sr = new System.IO.StringReader(fileName))
        {
            // skip first 2 lines
            string line = sr.ReadLine();
            line = sr.ReadLine();

            while (true)
            {
                line = sr.ReadLine();

                if (line == null)
                    break;

                UpgradeBonusInfo info = new UpgradeBonusInfo();

                string[] token = line.Split('\t');
                int n = 0;

                if (token.Length > 0)
                {
                    // Each row has five columns in this order: id, type, rarity, upCount,
                    // rateBonus.
                    info.id = byte.Parse(token[n++]);
                    info.type = byte.Parse(token[n++]);
                    info.rarity = byte.Parse(token[n++]);
                    info.upCount = byte.Parse(token[n++]);
                    info.rateBonus = int.Parse(token[n++]);

                    // Keyed by id, so a repeated id keeps the first row even when its other
                    // columns differ.
                    if(!_dic.ContainsKey(info.id))
                    {
                        _dic.Add(info.id, info);
                    }
                }

            }
        }
    }
}
