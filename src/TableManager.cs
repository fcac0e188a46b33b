/*
 * Loads the game's data tables into one dictionary keyed by TableType and serves typed lookups
 * from it. TableLoadLoop walks every TableType value. In asset-bundle mode each value under 1000
 * gets its own parallel coroutine that reads an encrypted bundle from disk, decrypts it and parses
 * it. In any other mode plain text is read from Resources. All paths feed a shared completion
 * counter, and the loop waits until that counter equals the enum count. The translation table is
 * loaded separately into the static TextTranslation, and it shares the same error flag. If that
 * flag is set, both loaders show a close-game message box and never finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TableManager : MonoSingleton<TableManager>
{
    /// <summary>
    /// Counts enum values already accounted for: skipped, loaded from Resources, or finished
    /// (success or failure) by an asset coroutine. It is never reset, so once it equals the enum
    /// count, later TableLoadLoop calls do nothing.
    /// </summary>
    private int _nCompleteCount = 0;
    /// <summary>
    /// Set by any asset-bundle failure, and cleared at the start of both TableLoadLoop and
    /// TextTranslationTableLoad.
    /// </summary>
    private bool _isError = false;
    /// <summary>
    /// Stops TextTranslationTableLoad from loading again unless it is called with isReload.
    /// </summary>
    private bool _isTextTranslationLoad = false;
    /// <summary>
    /// Holds one table instance per type. Every load removes the old entry first, so a reload
    /// replaces it instead of throwing on a duplicate key.
    /// </summary>
    private Dictionary<TableType, TableBase> dicTable = new Dictionary<TableType, TableBase>();

    /// <summary>
    /// Reparents this object under the GameManager's ManagerBase when one exists; otherwise the
    /// object stays where it is.
    /// </summary>
    void Awake()
    {
        if (MonoSingleton<GameManager>.Instance.ManagerBase != null)
        {
            this.transform.parent = MonoSingleton<GameManager>.Instance.ManagerBase.transform;
        }
    }

    public override void OnDestroy()
    {
        dicTable.Clear();

        base.OnDestroy();
    }

    /// <summary>
    /// Coroutine that callers yield on. It ends only after every TableType value has been counted,
    /// and on error it never ends at all.
    /// </summary>
    public IEnumerator TableLoadLoop()
    {
        _isError = false;

        // Includes the values that are skipped, because each enum value adds exactly one to the
        // counter. For instance, with 50 values of which 3 are at 1000 or above, 3 increments
        // happen at once and 47 come from loads.
        int nMaxCount = System.Enum.GetValues(typeof(TableType)).Length;

        if (_nCompleteCount != nMaxCount)
        {
            foreach (TableType tType in System.Enum.GetValues(typeof(TableType)))
            {
                // Values at 1000 or above are counted as done without loading anything or adding
                // to dicTable.
                if ((int)tType >= 1000)
                {
                    ++_nCompleteCount;
                    continue;
                }

                // In any other load mode the table is read from Resources at once and counted as
                // done right away.
                if (GameSetting.TableLoadType == LoadType.AssetBundle)
                {
                    // Not awaited here. Each LoadTableByAsset increments the counter itself when
                    // it finishes, so the wait loop below is what joins them.
                    StartCoroutine(LoadTableByAsset(tType));
                }
                else
                {
                    // The bool result is ignored and _isError is left untouched, so a missing
                    // resource or unknown type only means GetTable later returns null.
                    LoadTableByResource(tType);
                    ++_nCompleteCount;
                }
            }

            // Checks once per frame until every parallel asset coroutine has reported.
            while (_nCompleteCount != nMaxCount)
            {
                yield return null;
            }

            if (_isError)
            {
                MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_TABLE_LOAD),
                    MonoSingleton<GameManager>.Instance.Btn_CloseGame);

                // The endless yield keeps this coroutine from completing, so code yielding on it
                // never moves past table loading; only the message box's close-game button leads
                // on.
                while (true)
                {
                    yield return null;
                }
            }
        }
    }

    private IEnumerator LoadTableByAsset(TableType tType)
    {
        string patch = string.Empty; 
        // Bundle files are looked up by the lowercased enum name, unlike the Resources path, which
        // keeps the original case.
        string tableName = tType.ToString().ToLower();

        // 제공시기가 다름.
        if ((int)tType >= 500)
        {
            // For values of 500 and up, the path depends on country: Ina uses the shared table
            // folder and Kor uses country/kor. For any other country, patch stays empty.
            if(GameSetting.CountryCode == eCountry.Ina)
                patch = string.Format("file://{0}/table/{1}.assetbundle", GameSetting.DefaultDataPath, tableName);

            else if (GameSetting.CountryCode == eCountry.Kor)
                patch = string.Format("file://{0}/table/country/kor/{1}.assetbundle", GameSetting.DefaultDataPath, tableName);
        }
        else
        {
            // Values below 500 always come from the shared table folder, whatever the country.
            patch = string.Format("file://{0}/table/{1}.assetbundle", GameSetting.DefaultDataPath, tableName);
        }

        using (WWW www = new WWW(patch))
        {
            // Suspends until the download finishes; error and assetBundle are read only after
            // this.
            yield return www;

            if (www.error == null)
            {
                try
                {
                    // If the main asset is not a TextAsset, tAsset is null and tAsset.text throws
                    // below, which lands in the catch and sets _isError.
                    TextAsset tAsset = Object.Instantiate(www.assetBundle.mainAsset) as TextAsset;

                    TableBase tb = CreateTable(tType);
                    // A type with no case in CreateTable stores nothing here and raises no error,
                    // though the bundle is still unloaded.
                    if (tb != null)
                    {
                        string key = KeyInfo.GetKey(tType);
                        tb.Load(FileEncrypt.DecryptFile(tAsset.text, key));

                        if (dicTable.ContainsKey(tType))
                        {
                            dicTable.Remove(tType);
                        }

                        dicTable.Add(tType, tb);
                    }

                    // Reached only when nothing above threw.
                    www.assetBundle.Unload(true);
                }
                catch (System.Exception e)
                {
                    _isError = true;
                    LogManager.LogError("{0} : 예외 발생 - {1}", tableName, e.Message);
                }
            }
            else
            {
                _isError = true;
                LogManager.LogError("{0} : 에러 발생 - {1}", tableName, www.error);
            }
        }

       // Outside every branch so that failures also count; otherwise TableLoadLoop would wait
       // forever.
       ++_nCompleteCount;
    }

    /// <summary>
    /// Synchronous load of plain, undecrypted text from Resources/Table/&lt;EnumName&gt;. Returns
    /// true only when the file exists and CreateTable knows the type.
    /// </summary>
    public bool LoadTableByResource(TableType tType)
    {
        string fileName = string.Format("Table/{0}", tType.ToString());

        TextAsset file = Resources.Load(fileName) as TextAsset;
        if (file == null)
        {
            return false;
        }

        TableBase table = CreateTable(tType);
        if (table == null)
        {
            return false;
        }

        table.Load(file.text);

        if (dicTable.ContainsKey(tType))
        {
            dicTable.Remove(tType);
        }

        dicTable.Add(tType, table);

        return true;
    }

    /// <summary>
    /// Coroutine that loads the translation table once per session unless isReload forces another
    /// load. Errors are surfaced the same way as in TableLoadLoop.
    /// </summary>
    public IEnumerator TextTranslationTableLoad(bool isReload = false)
    {
        _isError = false;

        if(isReload)
        {
            _isTextTranslationLoad = false;
        }

        if(_isTextTranslationLoad == false)
        {
            // Only LoadType.Resource takes the Resources path here, whereas TableLoadLoop sends
            // every mode except AssetBundle to Resources. Any third mode therefore reads
            // translations from a bundle.
            if (GameSetting.TableLoadType == LoadType.Resource)
            {
                LoadTranslationTableByResource();
            }
            else
            {
                // Waiting for the bundle coroutine ensures _isError reflects its outcome before
                // the check below.
                yield return StartCoroutine(LoadTranslationTableByAsset());
            }

            // Set even when loading failed, so a later call without isReload does not retry.
            _isTextTranslationLoad = true;
        }

        // Only the asset path sets _isError; a missing Resources file returns silently and counts
        // as loaded.
        if (_isError)
        {
            MonoSingleton<UIManager>.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.ERR_TABLE_LOAD),
                MonoSingleton<GameManager>.Instance.Btn_CloseGame);

            while (true)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Picks the Resources path by country: Ina uses table/texttranslation and Kor uses
    /// table/country/kor. Any other country leaves fileName empty.
    /// </summary>
    public void LoadTranslationTableByResource()
    {
        string fileName = string.Empty;

        if(GameSetting.CountryCode == eCountry.Ina)
            fileName = "table/texttranslation";

        else if(GameSetting.CountryCode == eCountry.Kor)
            fileName = "table/country/kor/texttranslation";

        TextAsset file = Resources.Load(fileName) as TextAsset;
        if (file == null)
        {
            return;
        }

        // Resource text is passed as is, whereas the bundle path decrypts first.
        TextTranslation.LoadTable(file.text);
    }

    /// <summary>
    /// Works like LoadTableByAsset, but the text goes into the static TextTranslation rather than
    /// dicTable, and it does not touch _nCompleteCount.
    /// </summary>
    private IEnumerator LoadTranslationTableByAsset()
    {
        string patch = string.Empty;

        if (GameSetting.CountryCode == eCountry.Ina)
            patch = string.Format("file://{0}/table/texttranslation.assetbundle", GameSetting.DefaultDataPath);

        else if (GameSetting.CountryCode == eCountry.Kor)
            patch = string.Format("file://{0}/table/country/kor/texttranslation.assetbundle", GameSetting.DefaultDataPath);

        using (WWW www = new WWW(patch))
        {
            yield return www;

            if (www.error == null)
            {
                try
                {
                    TextAsset tAsset = Object.Instantiate(www.assetBundle.mainAsset) as TextAsset;

                    string key = KeyInfo.GetKey(TableType.TextTranslation);
                    TextTranslation.LoadTable(FileEncrypt.DecryptFile(tAsset.text, key));

                    // Reached only when nothing above threw.
                    www.assetBundle.Unload(true);
                }
                catch (System.Exception e)
                {
                    _isError = true;
                    LogManager.LogError("texttranslation 예외 발생 - {0}", e.Message);
                }
            }
            else
            {
                _isError = true;
                LogManager.LogError("texttranslation 에러 - {0}", www.error);
            }
        }
    }

    /// <summary>
    /// Maps each TableType to a new, unloaded instance of its table class. Any type without a case
    /// returns null, which makes LoadTableByResource return false and LoadTableByAsset store
    /// nothing. A new TableType therefore needs a case here, or GetTable keeps returning null for
    /// it.
    /// </summary>
    private TableBase CreateTable(TableType tType)
    {
        TableBase table = null;

        switch (tType)
        {
            case TableType.tb_merc:
                table = new tb_merc();
                break;

            case TableType.ItemTable:
                table = new ItemTable();
                break;

            case TableType.tb_text_item:
                table = new tb_text_item();
                break;

            case TableType.FaceTable:
                table = new FaceTable();
                break;

            case TableType.LookTable:
                table = new LookTable();
                break;

            case TableType.tb_mob:
                table = new tb_mob();
                break;

            case TableType.tb_text_mob:
                table = new tb_text_mob();
                break;

            case TableType.tb_skill:
                table = new tb_skill();
                break;

            case TableType.MercConditionTable:
                table = new MercConditionTable();
                break;

            case TableType.MonsterConditionTable:
                table = new MonsterConditionTable();
                break;

            case TableType.PlayerConditionTable:
                table = new PlayerConditionTable();
                break;

            case TableType.tb_stage:
                table = new tb_stage();
                break;

            case TableType.tb_text_stage:
                table = new tb_text_stage();
                break;

            case TableType.tb_text_stage_info:
                table = new tb_text_stage_info();
                break;

            case TableType.tb_mob_leveled:
                table = new tb_mob_leveled();
                break;

            case TableType.SubSkillTable:
                table = new SubSkillTable();
                break;

            case TableType.tb_pc_level:
                table = new tb_pc_level();
                break;

            case TableType.tb_merc_level:
                table = new tb_merc_level();
                break;

            case TableType.tb_text_merc:
                table = new tb_text_merc();
                break;

            case TableType.SkillTooltipTable:
                // The enum spelling SkillTooltipTable maps to the class SkillToolTipTable, which
                // GetSkillToolTipInfo casts to.
                table = new SkillToolTipTable();
                break;

            case TableType.NormalShopTable:
                table = new NormalShopTable();
                break;

            case TableType.tb_strengthen_merc:
                table = new tb_strengthen_merc();
                break;

            case TableType.tb_skill_team:
                table = new tb_skill_team();
                break;

            case TableType.tb_strengthen_item:
                table = new tb_strengthen_item();
                break;

            case TableType.tb_strengthen_bonus:
                table = new tb_strengthen_bonus();
                break;

            case TableType.tb_mission:
                table = new tb_mission();
                break;

            case TableType.DuelGradeTable:
                table = new DuelGradeTable();
                break;

            case TableType.DuelRewardTable:
                table = new DuelRewardTable();
                break;

            case TableType.MercLimitOffFeeTable:
                table = new MercLimitOffFeeTable();
                break;

            case TableType.tb_ticket_merc:
                table = new tb_ticket_merc();
                break;

            case TableType.tb_ticket_item:
                table = new tb_ticket_item();
                break;

            case TableType.tb_tutorial_summary:
                table = new tb_tutorial_summary();
                break;

            case TableType.tb_tutorial_detail:
                table = new tb_tutorial_detail();
                break;

            case TableType.tb_tutorial_text:
                table = new tb_tutorial_text();
                break;

            case TableType.tb_tutorial_force:
                table = new tb_tutorial_force();
                break;

            case TableType.tb_tutorial_pos:
                table = new tb_tutorial_pos();
                break;

            case TableType.IntroMovieTable:
                table = new IntroMovieTable();
                break;

            case TableType.tb_char_initialize:
                table = new tb_char_initialize();
                break;

            case TableType.WebViewUrlTable:
                table = new WebViewUrlTable();
                break;

            case TableType.FilteringTable:
                table = new FilteringTable();
                break;

            case TableType.tb_shop:
                table = new tb_shop();
                break;

            case TableType.tb_package_starter:
                table = new tb_package_starter();
                break;

            case TableType.tb_package_monthly:
                table = new tb_package_monthly();
                break;

            case TableType.tb_formation_player:
                table = new tb_formation_player();
                break;

            case TableType.tb_formation_mob:
                table = new tb_formation_mob();
                break;

            case TableType.tb_formation_buff:
                table = new tb_formation_buff();
                break;

            case TableType.tb_promote:
                table = new tb_promote();
                break;

            case TableType.tb_attend:
                table = new tb_attend();
                break;

            case TableType.tb_vip_level:
                table = new tb_vip_level();
                break;

            case TableType.tb_stage_tower:
                table = new tb_stage_tower();
                break;

            case TableType.tb_tip_text:
                table = new tb_tip_text();
                break;
        }

        return table;
    }

    /// <summary>
    /// Returns null for any type not yet loaded, failed, or unknown to CreateTable.
    /// </summary>
    public TableBase GetTable(TableType tType)
    {
        if (dicTable.ContainsKey(tType))
        {
            return dicTable[tType];
        }

        return null;
    }

    public LookInfo GetLookInfo(int index)
    {
        // Indices of 0 or below return null without touching the table; the same guard appears in
        // the other index-based getters.
        if (index <= 0)
        {
            return null;
        }

        LookTable table = GetTable(TableType.LookTable) as LookTable;
        if (table != null)
        {
            return table.GetLookInfo(index);
        }

        return null;
    }

    public FaceInfo GetFaceInfo(int index)
    {
        if (index <= 0)
        {
            return null;
        }

        FaceTable table = GetTable(TableType.FaceTable) as FaceTable;
        if (table != null)
        {
            return table.GetFaceInfo(index);
        }

        return null;
    }

    public UnitConditionInfo GetMercConditionInfo(int index)
    {
        if (index <= 0)
        {
            return null;
        }

        MercConditionTable table = GetTable(TableType.MercConditionTable) as MercConditionTable;
        if (table != null)
        {
            return table.GetMercConditionInfo(index);
        }

        return null;
    }

    public SubSkillInfo GetSubSkillInfo(EffectType tType)
    {
        // EffectType.none is rejected before any lookup.
        if (tType == EffectType.none)
        {
            return null;
        }

        SubSkillTable table = GetTable(TableType.SubSkillTable) as SubSkillTable;
        if (table != null)
        {
            return table.GetSubSkillInfo(tType);
        }

        return null;
    }

    /// <summary>
    /// Reads through static methods on tb_pc_level and tb_merc_level rather than the instances in
    /// dicTable. Unit types other than Player and Mercenary give null.
    /// </summary>
    public ExpInfo GetExpInfo(short level, UnitType type)
    {
        if (level <= 0)
        {
            return null;
        }

        if (type == UnitType.Player)
        {
            return tb_pc_level.GetExpInfo(level);
        }

        else if (type == UnitType.Mercenary)
        {
            return tb_merc_level.GetExpInfo(level);
        }

        return null;
    }

    public ExpInfo GetExpInfoByExp(long exp, UnitType type)
    {
        // Zero experience is accepted; only negative values return null.
        if (exp < 0)
        {
            return null;
        }

        if (type == UnitType.Player)
        {
            return tb_pc_level.GetExpInfoByExp(exp);
        }
        else if (type == UnitType.Mercenary)
        {
            return tb_merc_level.GetExpInfoByExp(exp);
        }

        return null;
    }

    public SkillToolTipInfo GetSkillToolTipInfo(short index)
    {
        if (index <= 0)
        {
            return null;
        }

        SkillToolTipTable table = GetTable(TableType.SkillTooltipTable) as SkillToolTipTable;
        if (table != null)
        {
            return table.GetSkillToolTipInfo(index);
        }

        return null;
    }

    public int GetMercLimitOffFee(byte grade, short level)
    {
        // Only levels 30 to 39 with a non-zero grade reach the table. For example, level 29 or 40
        // returns 0, while grade 2 at level 35 is looked up. A missing table also gives 0.
        if (grade <= 0 || level < 30 || level >= 40)
        {
            return 0;
        }

        MercLimitOffFeeTable table = GetTable(TableType.MercLimitOffFeeTable) as MercLimitOffFeeTable;
        if (table != null)
        {
            return table.GetMercLimitOffFee(grade, level);
        }

        return 0;
    }

    public string GetWebViewUrl(int index)
    {
        // Unlike the other getters, there is no index guard here; any index goes straight to the
        // table.
        WebViewUrlTable table = TableManager.Instance.GetTable(TableType.WebViewUrlTable) as WebViewUrlTable;
        if (table != null)
        {
            return table.GetWebViewUrl(index);
        }

        return null;
    }
} //클래스
