/*
 * Keeps item upgrade rows parsed from tab-separated text and uses them to pick an upgrade rule for
 * a pair of items and to compute an item's upgraded value. Both lookups scan every row and compare
 * grades with ItemInfo.strengthenId, ignoring the index key. Each row carries three five-slot
 * arrays indexed by upgrade count minus one.
 */
using System;
using System.Collections.Generic;

public class ItemUpgradeInfo
{
    public short index;
    public byte targetGrade;
    public byte materialGrade;
    public byte failBunus;
    public int[] rate = new int[5];
    public int[] rqGold = new int[5];
    public int[] incPer = new int[5];
}

public class tb_strengthen_item : TableBase
{
    private static Dictionary<short, ItemUpgradeInfo> _dic = new Dictionary<short, ItemUpgradeInfo>();

    /// <summary>
    /// Returns the first row whose targetGrade equals the main item's strengthenId and whose
    /// materialGrade equals the material item's. It returns null when either item is null or
    /// nothing matches.
    /// </summary>
    public static ItemUpgradeInfo GetItemUpgradeInfo(ItemInfo main, ItemInfo sub)
    {
        if (main == null || sub == null)
            return null;

        Dictionary<short, ItemUpgradeInfo>.Enumerator iter = _dic.GetEnumerator();

        while (iter.MoveNext())
        {
            ItemUpgradeInfo info = iter.Current.Value;

            if (info.targetGrade == main.strengthenId)
            {
                if (info.materialGrade == sub.strengthenId)
                {
                    return info;
                }
            }
        }

        return null;
    }
    
    /// <summary>
    /// Uses the first row with a matching targetGrade. incPer counts in ten-thousandths, so value1
    /// 200 with incPer 1500 gives 200 * 0.15 = 30. An upCount of 0 returns 0, and upCount must stay
    /// within 1 to 5 or the array index throws.
    /// </summary>
    public static int GetUpgradeValue(ItemInfo itemInfo, int upCount)
    {
        if (itemInfo == null || upCount == 0)
            return 0;

        int value = 0;

        Dictionary<short, ItemUpgradeInfo>.Enumerator iter = _dic.GetEnumerator();
        while (iter.MoveNext())
        {
            ItemUpgradeInfo info = iter.Current.Value;
            
            if (info.targetGrade == itemInfo.strengthenId)
            {
                int itemValue = itemInfo.value1;
                // Convert.ToInt32 on a double rounds to the nearest integer, and halves go to the
                // even one, so 12.5 becomes 12.
                value = Convert.ToInt32(itemValue * (info.incPer[upCount-1] * 0.0001));
                return value;
            }
        }

        return value;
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

                ItemUpgradeInfo info = new ItemUpgradeInfo();

                string[] token = line.Split('\t');
                int n = 0;
                if (token.Length > 0)
                {
                    info.index = short.Parse(token[n++]);
                    info.targetGrade = byte.Parse(token[n++]);
                    info.materialGrade = byte.Parse(token[n++]);

                    // The column order is index, targetGrade, materialGrade, five rates,
                    // failBunus, five gold costs and five increase values, 19 columns in all.
                    for (int i = 0; i < 5; ++i)
                    {
                        info.rate[i] = int.Parse(token[n++]);
                    }
                    
                    info.failBunus = byte.Parse(token[n++]);

                    for (int i = 0; i < 5; ++i)
                    {
                        info.rqGold[i] = int.Parse(token[n++]);
                    }

                    for (int i = 0; i < 5; ++i)
                    {
                        info.incPer[i] = int.Parse(token[n++]);
                    }

                    if(!_dic.ContainsKey(info.index))
                    {
                        _dic.Add(info.index, info);
                    }
                }
            }
        }
    }
}
