using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// Utility rules that several jobs rest on (packet error text, bit flags, level and asset names,
// option sums), and message boxes answering through UIMessageBoxManager.
[Collection("Engine")]
public class HelperTests : IDisposable
{
	/// <summary>
	/// Callback names in the order they fire; xUnit builds a new test class instance per test, so
	/// each test starts with an empty list.
	/// </summary>
	readonly List<string> _calls = new List<string>();

	public HelperTests()
	{
		EngineHost.Reset();
		// Fixes the culture so that any culture-dependent formatting behind the number texts
		// asserted below gives the same result on every machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}

	[Fact]
	public void PacketErrorShowsTheNthIdOrTheGeneralError()
	{
		// Tab-separated table: a row of column names, a row of column types, then one row per id;
		// only these three ids get text.
		TextTranslation.LoadTable("id\ttext\nint\tstring\n" + (int)T_ID.ERR_DB + "\tdb\n"
			+ (int)T_ID.ERR_ID_WARNING + "\tid\n" + (int)T_ID.ERR_BLOCK_USER + "\tblocked\n");

		// Codes count from 1 over the listed ids: 2 picks the second one, ERR_ID_WARNING, whose
		// text is "id"; 5 picks the fifth, ERR_BLOCK_USER.
		Assert.Equal("id", Utility.GetPacketErr(2, T_ID.ERR_ID_WARNING, T_ID.ERR_PW_WARNING));
		Assert.Equal("blocked", Utility.GetPacketErr(5, T_ID.ERR_ID_WARNING, T_ID.ERR_PW_WARNING, T_ID.ERR_SAME_LOGIN, T_ID.ERR_BLOCK_USER, T_ID.NONE));
		// Code 6 lands on NONE, which must give the ERR_DB text, just as code 3 does with only one
		// id listed and code 2 does with none.
		Assert.Equal("db", Utility.GetPacketErr(6, T_ID.ERR_ID_WARNING, T_ID.ERR_PW_WARNING, T_ID.ERR_SAME_LOGIN, T_ID.ERR_BLOCK_USER, T_ID.NONE));
		Assert.Equal("db", Utility.GetPacketErr(3, T_ID.ERR_ID_WARNING));
		Assert.Equal("db", Utility.GetPacketErr(2));
	}

	[Fact]
	public void BitsNumbersAndNamesFollowTheirRules()
	{
		long book = 0;
		// Bit 63 is the sign bit of a long, so this checks the top bit works; clearing bit 2
		// afterwards must leave it set.
		Utility.SetBit(63, ref book, true);
		Utility.SetBit(2, ref book, true);
		Utility.SetBit(2, ref book, false);
		Assert.True(Utility.CheckBit(63, ref book));
		Assert.False(Utility.CheckBit(2, ref book));
		byte deck = 0;
		// The byte overload: setting bit 1 gives 1 << 1 = 2.
		Utility.SetBit(1, ref deck, true);
		Assert.Equal(2, deck);
		Assert.True(Utility.CheckBit(1, ref deck));

		Assert.Equal("1,234,567", Utility.InsertComma(1234567));
		// Two decimals are kept, so 1200.5 shows as "1,200.50".
		Assert.Equal("1,200.50", Utility.InsertComma_ShowPoint(1200.5));
		// The first three numbers are padded to two digits and the last one is not: (2, 1, 3, 1)
		// gives map_02_01_03_1.
		Assert.Equal("map_02_01_03_1", Utility.GetRoomName(2, 1, 3, 1));
		Assert.Equal("map_tower_05_04", Utility.GetTowerName(5, 4));
		Assert.Equal("user_2_1", Utility.GetUserIconName(2, 1));
		Assert.Equal("ctrl_bow_2", Utility.GetAnimationControllerName(WeaponType.bow, 2));
		// Expected codes: 1 for a one-letter name, 2 for a name with a space, 0 for plain letters
		// and digits.
		Assert.Equal((byte)1, Utility.IsAvailable(GameSetting.MAX_NAME_LEN, "a"));
		Assert.Equal((byte)2, Utility.IsAvailable(GameSetting.MAX_NAME_LEN, "ab cd"));
		Assert.Equal((byte)0, Utility.IsAvailable(GameSetting.MAX_NAME_LEN, "Hero7"));

		GameObject root = new GameObject("root");
		GameObject deep = new GameObject("LOBBY");
		deep.transform.parent = new GameObject("mid").transform;
		deep.transform.parent.parent = root.transform;
		// LOBBY sits two levels down (root, mid, LOBBY), so GetChild has to search below direct
		// children; a name that is absent gives null.
		Assert.Same(deep.transform, Utility.GetChild(root.transform, "LOBBY"));
		Assert.Null(Utility.GetChild(root.transform, "MESSAGEBOX"));
	}

	[Fact]
	public void OptionsAddFixedValuesAndRatesInHundredthsOfAPercent()
	{
		double factor;
		Assert.True(Utility.IsEffectPercentType((short)EffectType.Atk_Up_Percent, out factor));
		Assert.Equal(0.01, factor);
		Assert.False(Utility.IsEffectPercentType((short)EffectType.Def_Up_Value, out factor));

		SCharStatus baseStatus = new SCharStatus { iAtk = 1000, iDef = 200 };
		SCharStatus add = new SCharStatus();
		// 1500 is read in hundredths of a percent, that is 15%, so 1000 × 1500 × 0.01 / 100 = 150
		// attack; the Def_Down_Value option adds a plain −20.
		Utility.GetOptionStatus((short)EffectType.Atk_Up_Percent, 1500, baseStatus, ref add);
		Utility.GetOptionStatus((short)EffectType.Def_Down_Value, 20, baseStatus, ref add);
		Assert.Equal(150, add.iAtk);
		Assert.Equal(-20, add.iDef);
	}

	// A MESSAGEBOX panel under the system root, as GetPanel finds it by name.
	UIMessageBox MakeBox()
	{
		UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
		// Each root gets the layer named after it and a UIRoot; the message box later takes its
		// layer from the system root.
		Func<string, GameObject> root = n => { GameObject g = new GameObject(n); g.layer = LayerMask.NameToLayer(n); g.AddComponent<UIRoot>(); return g; };
		ui.go2DRoot = root("DRAVOVAN_UI"); ui.goSystemRoot = root("SYSTEM_UI"); ui.goViewRoot = root("VIEW_UI");
		ui.go2DRoot2 = root("DRAVOVAN_UI2"); ui.goSystemRoot2 = root("SYSTEM_UI2"); ui.goViewRoot2 = root("VIEW_UI2");
		ui.goUICamera = ui.goSystemCamera = ui.goViewCamera = ui.goUICamera2 = ui.goSystemCamera2 = ui.goViewCamera2 = new GameObject("Camera");

		GameObject go = new GameObject("MESSAGEBOX");
		go.layer = ui.goSystemRoot.layer;
		go.transform.parent = ui.goSystemRoot.transform;
		go.AddComponent<UIPanel>();
		go.AddComponent<BackSpaceItem>();
		UIMessageBox box = go.AddComponent<UIMessageBox>();
		Func<string, GameObject> child = n => { GameObject g = new GameObject(n); g.transform.parent = go.transform; return g; };
		box.title = child("title").AddComponent<UILabel>();
		box.note = child("note").AddComponent<UILabel>();
		box.enter = child("enter").AddComponent<UIButton>();
		box.ok = child("ok").AddComponent<UIButton>();
		box.calcel = child("cancel").AddComponent<UIButton>();
		foreach (UIButton b in new[] { box.enter, box.ok, box.calcel })
			b.gameObject.AddComponent<UIButtonMessage_SelfClose>();
		// The panel starts inactive, so GetPanelActive turning true shows that OpenMsgBox opened
		// it.
		go.SetActive(false);
		return box;
	}

	[Fact]
	public void MessageBoxAnswersReachTheirCallbacksOneBoxAtATime()
	{
		UIMessageBox box = MakeBox();
		UIManager ui = MonoSingleton<UIManager>.Instance;

		ui.OpenMsgBox("T1", "first", go => _calls.Add("ok1"), go => _calls.Add("cancel1"));
		// The second box is asked for while the first is still showing, so it has to wait its
		// turn; the first box's text stays on screen.
		ui.OpenMsgBox("T2", "second", go => _calls.Add("ok2"));
		Assert.True(ui.GetPanelActive(G_ID.MESSAGEBOX));
		Assert.Equal("first", box.note.text);
		Assert.True(box.ok.gameObject.activeSelf);

		// Answering the first box runs only its ok callback, then the waiting box appears; having
		// no cancel callback, it shows enter and hides cancel.
		Assert.True(UICamera.Tap(box.ok.gameObject));
		Assert.Equal(new[] { "ok1" }, _calls);
		Assert.True(ui.GetPanelActive(G_ID.MESSAGEBOX));
		Assert.Equal("second", box.note.text);
		Assert.True(box.enter.gameObject.activeSelf);
		Assert.False(box.calcel.gameObject.activeSelf);

		// Answering the last waiting box closes the panel; its ok2 callback is checked in the
		// final list below.
		Assert.True(UICamera.Tap(box.enter.gameObject));
		Assert.False(ui.GetPanelActive(G_ID.MESSAGEBOX));

		// The back key answers an ok/cancel box with cancel.
		ui.OpenMsgBox("T3", "third", go => _calls.Add("ok3"), go => _calls.Add("cancel3"));
		ui.BackSpaceItemProcess();
		// ok2 from the enter tap comes before cancel3, and the ok callback of the third box never
		// runs.
		Assert.Equal(new[] { "ok1", "ok2", "cancel3" }, _calls);
		Assert.False(ui.GetPanelActive(G_ID.MESSAGEBOX));
	}
}
