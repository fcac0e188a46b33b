/*
 * Checks TableManager loading against encrypted table bundles that the test writes itself. Each
 * bundle holds two header lines, column names then types, followed by tab-separated rows. Run
 * wraps a loader coroutine so that a flag is set when it finishes, and it returns false if
 * RunUntil gives up first.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// Tables load through TableManager's own path: bundles under DefaultDataPath/table that the test
// encrypts with the game's FileEncrypt and KeyInfo, decoded again by TableManager.
[Collection("Engine")]
public class TableTests : IDisposable
{
	const string Header = "index\tvalue\nint\tint\n";
	readonly eCountry _country = GameSetting.CountryCode;
	readonly TableManager _tm;
	bool _done;

	public TableTests()
	{
		EngineHost.Reset();
		// Ina is set so that every table is read from table/, as the paths written here expect.
		GameSetting.CountryCode = eCountry.Ina; // every table under table/
		foreach (TableType t in Enum.GetValues(typeof(TableType)))
		{
			// Every table first gets just the header, so each load finds a file; tests then
			// overwrite only the tables they check.
			Write(t, "");
		}
		// Two rows share the ERR_TABLE_LOAD id, so the lookup test can show that the first one is
		// kept.
		Write(TableType.TextTranslation, (int)T_ID.ERR_TABLE_LOAD + "\tTables failed\n" + (int)T_ID.ERR_TABLE_LOAD + "\tsecond\n");
		_tm = MonoSingleton<TableManager>.Instance;
	}

	public void Dispose()
	{
		EngineHost.Reset();
		GameSetting.CountryCode = _country;
	}

	static void Write(TableType type, string rows)
	{
		string dir = Path.Combine(GameSetting.DefaultDataPath, "table");
		Directory.CreateDirectory(dir);
		FileEncrypt.EncryptFile(Header + rows, Path.Combine(dir, type.ToString().ToLower() + ".assetbundle"), KeyInfo.GetKey(type));
	}

	IEnumerator Then(IEnumerator routine)
	{
		yield return routine;
		_done = true;
	}

	bool Run(IEnumerator routine)
	{
		_done = false;
		_tm.StartCoroutine(Then(routine));
		// Returns false when the routine has not ended within 600, as happens when a table load
		// fails.
		return EngineHost.RunUntil(() => _done, 600);
	}

	[Fact]
	public void RowsFollowTwoHeaderLinesAndFirstDuplicateWins()
	{
		// Id 1 appears twice; the price of 500 from its first row must win, and the table ends up
		// with 2 entries.
		Write(TableType.NormalShopTable, "1\t0\t0\t500\n1\t1111\t5\t900\n2\t1111\t10\t100\n");
		Write(TableType.FaceTable, "7\t1\t2\t3\n");

		Assert.True(Run(_tm.TableLoadLoop()));
		Assert.Equal(2, NormalShopTable.GetDictionary.Count);
		Assert.Equal(500, NormalShopTable.GetNormalShopInfo(1).nPrice);
		Assert.Equal(10, NormalShopTable.GetNormalShopInfo(2).nBuffValue);
		Assert.Equal(3, _tm.GetFaceInfo(7).faceTexture);
		Assert.Null(_tm.GetFaceInfo(8));
	}

	[Fact]
	public void TranslationLookupKeepsFirstTextAndGivesEmptyForUnknownId()
	{
		Assert.True(Run(_tm.TextTranslationTableLoad(true)));
		Assert.Equal("Tables failed", TextTranslation.GetText(T_ID.ERR_TABLE_LOAD));
		Assert.Equal("Tables failed", TextTranslation.GetText((int)T_ID.ERR_TABLE_LOAD));
		// Every other translation id is missing from the table, and GetText returns an empty
		// string for it.
		Assert.Equal(string.Empty, TextTranslation.GetText(T_ID.WROD_EASY));
	}

	static T Child<T>(GameObject parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	[Fact]
	public void ShortRowFailsItsTableAndLoopReportsError()
	{
		// The system message box panel as its view would hold it, under the UI roots.
		UIManager ui = MonoSingleton<UIManager>.Instance;
		// All six roots share one GameObject, so the message box panel is found whichever root is
		// searched.
		ui.go2DRoot = ui.goViewRoot = ui.goSystemRoot = ui.go2DRoot2 = ui.goViewRoot2 = ui.goSystemRoot2 = new GameObject("UIRoot");
		UIPanel panel = Child<UIPanel>(ui.goSystemRoot);
		panel.name = "SYSTEMMESSAGEBOX";
		UIMessageBox box = panel.gameObject.AddComponent<UIMessageBox>();
		box.title = Child<UILabel>(panel.gameObject);
		box.note = Child<UILabel>(panel.gameObject);
		box.enter = Child<UIButtonMessage_SelfClose>(panel.gameObject).gameObject.AddComponent<UIButton>();
		box.ok = Child<UIButtonMessage_SelfClose>(panel.gameObject).gameObject.AddComponent<UIButton>();
		box.calcel = Child<UIButtonMessage_SelfClose>(panel.gameObject).gameObject.AddComponent<UIButton>();
		// The panel starts inactive, so finding it active later proves the error opened it.
		panel.gameObject.SetActive(false);
		Write(TableType.LookTable, "3\t1\t2\n");
		Write(TableType.FaceTable, "7\t1\t2\t3\n");
		// Translations load first so that the error box can show the "Tables failed" text.
		Assert.True(Run(_tm.TextTranslationTableLoad(true)));

		Assert.False(Run(_tm.TableLoadLoop()));
		Assert.True(ui.GetPanelActive(G_ID.SYSTEMMESSAGEBOX));
		Assert.Equal("Tables failed", box.note.text);
		// Only the table with the short row is missing; FaceTable still loads.
		Assert.Null(_tm.GetTable(TableType.LookTable));
		Assert.NotNull(_tm.GetTable(TableType.FaceTable));
	}
}
