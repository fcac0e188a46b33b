/*
 * Holds mercenary upgrade rows parsed from tab-separated text. It answers which rule applies to a
 * pair of grades, and which stat increases belong to a grade at a given upgrade count. Each row
 * has five upgrade steps, and each step is a MercUpgradeStatInfo of five stat increases. Lookups
 * scan every row by grade and ignore the id key, except the zero-input case of GetUpgradeValue,
 * which reads the row with id 0.
 */
using System;
using System.Collections.Generic;

public class MercUpgradeStatInfo
{
    public short atkIncPer;
    public short hpIncPer;
    public short apIncPer;
    public short crtRateIncPer;
    public short crtFactorIncPer;
}

public class MercUpgradeInfo
{
    public short    id;
    public byte     targetGrade;
    public byte     materialGrade;
    public int      successRate;
    public byte     failBonus;
    public int[]    rqGold = new int[5];
    /// <summary>
    /// All five slots stay null until Load creates them.
    /// </summary>
    public MercUpgradeStatInfo[] incInfo = new MercUpgradeStatInfo[5];
}

public class tb_strengthen_merc : TableBase
{
    private static Dictionary<int, MercUpgradeInfo> _dic = new Dictionary<int, MercUpgradeInfo>();

    /// <summary>
    /// A grade of 0 on either side returns null. Otherwise the first row matching both targetGrade
    /// and materialGrade is returned, or null when none does.
    /// </summary>
    public static MercUpgradeInfo GetMercEnchantInfo(byte mainGrade, byte subGrade)
    {
        if (mainGrade <= 0 || subGrade <= 0) return null;

        Dictionary<int , MercUpgradeInfo>.Enumerator iter = _dic.GetEnumerator();

        while (iter.MoveNext())
        {
            MercUpgradeInfo info = iter.Current.Value;

            if (info.targetGrade == mainGrade)
            {
                if (info.materialGrade == subGrade)
                {
                    return info;
                }
            }
        }
        
        return null;
    }

    /// <summary>
    /// For grade 0 or upCount 0, it returns step 0 of the row with id 0; that row must exist, or
    /// the indexer throws KeyNotFoundException. Otherwise it returns step upCount - 1 of the first
    /// row with that targetGrade, so upCount 3 reads incInfo[2]. An upCount above 5 throws, and an
    /// unknown grade gives null.
    /// </summary>
    public static MercUpgradeStatInfo GetUpgradeValue(byte grade, byte upCount)
    {
        if (grade <= 0 || upCount <= 0)
        {
            return _dic[0].incInfo[0];
        }

        Dictionary<int , MercUpgradeInfo>.Enumerator iter = _dic.GetEnumerator();

        while (iter.MoveNext())
        {
            MercUpgradeInfo info = iter.Current.Value;

            if (info.targetGrade == grade)
            {
                return info.incInfo[upCount-1];
            }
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

                MercUpgradeInfo info = new MercUpgradeInfo();

                string[] token = line.Split('\t');
                int n = 0;
                if (token.Length > 0)
                {
                    info.id = short.Parse(token[n++]);
                    info.targetGrade = byte.Parse(token[n++]);
                    info.materialGrade = byte.Parse(token[n++]);
                    info.successRate = int.Parse(token[n++]);
                    info.failBonus = byte.Parse(token[n++]);

                    // Columns 5 to 9 are the gold costs for steps 1 to 5.
                    for (int i = 0; i < 5; ++i)
                    {
                        info.rqGold[i] = int.Parse(token[n++]);
                    }

                    // Stats are laid out stat by stat: five attack columns (10 to 14), then five
                    // columns each for hp, ap, crit rate and crit factor, 35 columns in all. This
                    // loop also creates the step objects that the later loops write into, so it
                    // must come first.
                    for (int i = 0; i < 5; ++i)
                    {
                        info.incInfo[i] = new MercUpgradeStatInfo();

                        info.incInfo[i].atkIncPer = short.Parse(token[n++]);
                    }

                    for (int i = 0; i < 5; ++i)
                    {
                        info.incInfo[i].hpIncPer = short.Parse(token[n++]);
                    }

                    for (int i = 0; i < 5; ++i)
                    {
                        info.incInfo[i].apIncPer = short.Parse(token[n++]);
                    }

                    for (int i = 0; i < 5; ++i)
                    {
                        info.incInfo[i].crtRateIncPer = short.Parse(token[n++]);
                    }

                    for (int i = 0; i < 5; ++i)
                    {
                        info.incInfo[i].crtFactorIncPer = short.Parse(token[n++]);
                    }

                    // A repeated id keeps the first row.
                    if(!_dic.ContainsKey(info.id))
                    {
                        _dic.Add(info.id, info);
                    }
                }
            }
        }
    }
}
