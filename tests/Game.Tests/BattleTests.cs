using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The battle rules through the game's own battle code: an ally (A) next to an enemy (B) and a
// second enemy (C) far off on the tile grid, with the skill tables, panels and prefabs in their
// plainest form. Every random roll comes out at its lowest, so hits do their base damage and a
// target that can counter always counters twice.
[Collection("Engine")]
public class BattleTests : IDisposable
{
	class LowestRoll : System.Random
	{
		public override int Next(int minValue, int maxValue) { return minValue; }
		public override double NextDouble() { return 0; }
	}

	const string Header = "index\tvalue\nint\tint\n";
	// Skill 1: a physical hit on one enemy in the four tiles around, at 100% of attack.
	const string Skill = "1\t1\t0\tPhysical\tEnemy\tType_11110\tNone\t0\t10000\t10000\t10000\t10000\t10000\t0"
		+ "\tNone\t0\t0\t0\t0\t0\t0\tNone\t0\t0\t0\t0\t0\t0\n";
	static readonly FieldInfo Rng = typeof(UnityEngine.Random).GetField("_rng", BindingFlags.NonPublic | BindingFlags.Static);
	readonly object _rng = Rng.GetValue(null);
	readonly string _resources = EngineHost.ResourcesPath;
	readonly eCountry _country = GameSetting.CountryCode;
	readonly BattleManager _bm;
	readonly UnitState _a, _b, _c;

	public BattleTests()
	{
		EngineHost.Reset();
		EngineHost.ResourcesPath = Path.Combine(Path.GetTempPath(), "battle-views-" + Guid.NewGuid().ToString("N"));
		var views = new Dictionary<string, string> {
			{ "unit", "{'components':{'Animator':{},'EffectDummy':{}}}" },
			{ "DirectScene", "{'components':{'DirectScene':{}}}" },
			{ "prefab/ui/BATTLE_NAME", "{'components':{'UIPanel':{}}}" },
			{ "prefab/ui/BATTLE_SKILLNAME", "{'components':{'UIPanel':{}}}" },
			{ "prefab/ui_icon/battlename", "{'components':{'UIName':{}}}" },
			{ "prefab/trace2/trace_a", "{'components':{'LookAtTarget':{}}}" },
			{ "effect/skill/monster/hit", "{'components':{'EffectProperty':{'ComboCount':1,'ActionType':'Action','BombList':[{'BombList':[{}]}]}}}" },
		};
		foreach (var view in views)
		{
			string file = Path.Combine(EngineHost.ResourcesPath, view.Key + ".json");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, view.Value.Replace('\'', '"'));
		}

		GameSetting.CountryCode = eCountry.Ina;
		foreach (TableType t in Enum.GetValues(typeof(TableType)))
			Table(t, "");
		Table(TableType.tb_skill, Skill);
		Table(TableType.SubSkillTable, "Atk_Up_Value\tBuff\tTop\t-\nCounterAttack_Down\tDebuff\tTop\t-\n");
		bool loaded = false;
		MonoSingleton<TableManager>.Instance.StartCoroutine(Loaded(MonoSingleton<TableManager>.Instance.TableLoadLoop(), () => loaded = true));
		Assert.True(EngineHost.RunUntil(() => loaded, 600));

		UIManager ui = MonoSingleton<UIManager>.Instance;
		ui.go2DRoot = ui.goViewRoot = ui.goSystemRoot = ui.go2DRoot2 = ui.goViewRoot2 = ui.goSystemRoot2 = new GameObject("UIRoot");
		UnityEngine.Object.Instantiate(Resources.Load("DirectScene"));
		GameObject main = new GameObject("BATTLE_MAIN");
		main.SetActive(false);
		_bm = MonoSingleton<BattleManager>.Instance;
		typeof(BattleManager).GetField("_scBattleMain", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_bm, main.AddComponent<UIBattle_Main>());
		_bm.seedAP = 0.1;
		MonoSingleton<TileManager>.Instance.Initialize();
		Rng.SetValue(null, new LowestRoll());

		// Tile index = row * 5 + column: A (17) and B (12) are neighbours, C (0) is out of reach.
		_a = Unit(UnitType.Player, true, 17, 1000, 50);
		_b = Unit(UnitType.Monster, false, 12, 1000, 100);
		_c = Unit(UnitType.Monster, false, 0, 1000, 100);
	}

	public void Dispose()
	{
		Rng.SetValue(null, _rng);
		EngineHost.Reset();
		Directory.Delete(EngineHost.ResourcesPath, true);
		EngineHost.ResourcesPath = _resources;
		GameSetting.CountryCode = _country;
	}

	static void Table(TableType type, string rows)
	{
		string dir = Path.Combine(GameSetting.DefaultDataPath, "table");
		Directory.CreateDirectory(dir);
		FileEncrypt.EncryptFile(Header + rows, Path.Combine(dir, type.ToString().ToLower() + ".assetbundle"), KeyInfo.GetKey(type));
	}

	static System.Collections.IEnumerator Loaded(System.Collections.IEnumerator routine, Action done)
	{
		yield return routine;
		done();
	}

	UnitState Unit(UnitType type, bool allience, int tile, int hp, int atk)
	{
		UnitState unit = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("unit"))).AddComponent<UnitState>();
		unit.ThisUnitType = type;
		unit.IsAllience = allience;
		unit.Job = MainJobType.monster;
		unit.MaxMoveCount = 1;
		unit.StartTile = tile;
		unit.Status = new SCharStatus { iHp = hp, iAtk = atk, iAP = 150 };
		unit.EquipStatus = new SCharStatus();
		unit.cBaseAttack.nBaseIndex = 1;
		unit.cBaseAttack.byLevel = 1;
		unit.cBaseAttack.strEffect = "hit";
		MonoSingleton<TileManager>.Instance.ArrangementUnit(unit);
		_bm.AddUnit(allience, unit);
		unit.SetBattleState();
		return unit;
	}

	[Fact]
	public void HitLowersHpAndAUnitAtZeroDiesAndLeavesTheTurnOrder()
	{
		_b.HP = 50;
		_bm.EndTurnProcess(null);

		// A hits B for its 50 attack; the next turn goes to C, and A has moved one gap back.
		Assert.True(EngineHost.RunUntil(() => MonoSingleton<TurnProcess>.Instance.SelectUnit == _c));
		Assert.Equal(0, _b.HP);
		Assert.True(_b.IsDeath);
		Assert.Null(MonoSingleton<TileManager>.Instance.GetTileInfo(12).Unit);
		Assert.Equal(new[] { _c, _a }, _bm.UnitList);
		Assert.Equal(5, _a.AP, 6);
		Assert.Equal(1000, _a.HP);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CounterAttackFollowsOnlyWhereTheTargetCanCounter(bool canCounter)
	{
		// A counter sub-state taking the whole chance away.
		if (!canCounter)
			AttackProcess.Instance.CheckSubSkill(_b, _b, 1, EffectType.CounterAttack_Down, 10000, 9);
		_bm.EndTurnProcess(null);

		// The first damage A takes: B's counter at 80% of its attack, else B's own turn at 100%.
		Assert.True(EngineHost.RunUntil(() => _a.HP < 1000));
		Assert.Equal(950, _b.HP);
		Assert.Equal(canCounter ? 920 : 900, _a.HP);
		if (canCounter)
		{
			// The second counter of a double counter, before the turn passes on.
			Assert.True(EngineHost.RunUntil(() => _a.HP < 920));
			Assert.Equal(840, _a.HP);
			Assert.Equal(950, _b.HP);
		}
	}

	[Fact]
	public void BuffChangesTheValueItNamesUntilItRunsOut()
	{
		AttackProcess ap = AttackProcess.Instance;
		ap.CheckSubSkill(_a, _a, 1, EffectType.Atk_Up_Value, 30, 1);
		Assert.True(_a.CheckSubState(EffectType.Atk_Up_Value));
		Assert.Equal(30, _a.GetEffectOptionValue(EffectType.Atk_Up_Value));
		Assert.Equal(80, _a.TotalStatus.iAtk);

		// The raised attack is what A's hit does.
		_b.DamageInfo.cSkillInfo = tb_skill.GetSkillInfo(1);
		_b.DamageInfo.nSkillLevel = 1;
		ap.CalcDamage(10000, _b.DamageInfo.cSkillInfo, _a, _b);
		Assert.Equal(80, _b.DamageInfo.nValue);

		// One action counts the turn down, and the turn's end takes the buff off again.
		ap.ProcessSubSkill(_a, 1);
		ap.ProcessSubSkill(_a, 2);
		Assert.False(_a.CheckSubState(EffectType.Atk_Up_Value));
		Assert.Equal(50, _a.TotalStatus.iAtk);
	}
}
