using System;
using System.IO;
using System.Linq;
using Xunit;

// One class, so the tests run one at a time: the engine stand-in holds the map in statics.
public class RMScriptTests
{
	/// <summary>
	/// The folder passed is the test output folder, which is where InitializeFromScenario looks for
	/// the NAME.txt scenario file. ToArray copies the record, so later runs do not change the
	/// returned lines.
	/// </summary>
	private static string[] Run(params string[] quest)
	{
		RandomMap.LoadQuest(quest, AppContext.BaseDirectory);
		new RMScript().Main();
		return RandomMap.Record.ToArray();
	}

	/// <summary>
	/// Runs the example's quest (seed 1: an Egyptian map that is not a siege), later lines overriding it.
	/// </summary>
	private static string[] RunExample(params string[] overrides)
	{
		// The overrides follow the file's lines, and LoadQuest applies lines in order. A later
		// "seed" line therefore makes a new Random, and a later "var" line replaces the value, so
		// RunExample("seed 4") reseeds the example quest.
		return Run(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "quest.txt")).Concat(overrides).ToArray());
	}

	private static string Effects(string[] record, string trigger)
	{
		// The name must stand between spaces, as TriggerAdd writes it after the ID. The first
		// trigger line that matches wins, and a missing trigger fails the assert with the
		// trigger's name.
		int index = Array.FindIndex(record, line => line.StartsWith("trigger ") && line.Contains(" " + trigger + " "));
		Assert.True(index >= 0, trigger + " was not created");
		// Conditions and effects are recorded with two leading spaces, so the run of indented
		// lines after the trigger line is its body. The next unindented line ends it, and a
		// trigger with no body gives an empty string.
		return string.Join("\n", record.Skip(index + 1).TakeWhile(line => line.StartsWith("  ")));
	}

	[Fact]
	public void Main_OnAnEgyptianMap_BuildsTheQuestAndEndsDone()
	{
		string[] record = RunExample();

		Assert.Contains(record, line => line.StartsWith("scenario Quest01 loaded: Player1"));
		Assert.DoesNotContain(record, line => line.StartsWith("replace "));
		Assert.Equal("  condition QuestVarCheck Var=ClearedEnemies01_COMPLETE Op=> Value=0\n  effect QuestObjectiveComplete Quest=12 Objective=ClearedEnemies01", Effects(record, "_OBJECTIVE01_CHECK"));
		Assert.Equal("  effect QuestObjectiveComplete Quest=12 Objective=ClearedEnemies02", Effects(record, "_OBJECTIVE02_CHECK").Split('\n')[1]);
		Assert.Equal("  effect QuestVarSet Var=DESTROY_TOWERS Value=1", Effects(record, "SET_VAR_SIEGEMAP"));
		Assert.Equal(4, record.Count(line => line.StartsWith("place Group") && line.Contains("x1 within 3 m")));
		Assert.Contains("  effect ModifyUnitMeleeDPS Player=2 Unit=Eg_Inf_Spearman Value1=-0.1 Value2=-0.1 Value3=-0.1 Value4=-0.1", record);
		Assert.Equal(6, record.Count(line => line.StartsWith("  effect ModifyUnitCosts Player=3 Unit=Eg_Cap_")));
		Assert.Contains("  effect ModifyUnitCosts Player=3 Unit=Eg_Cap_Port Food=300 Wood=300 Gold=0 Stone=300", record);
		Assert.Contains("  effect ModifyUnitHealth Player=3 Unit=Eg_Cap_Resident03 Value1=1000 Value2=0", record);
		Assert.Contains("  effect StartDayNightCycle Start=-1", record);
		// The status line that says the map is done must be the final line, so nothing may be
		// recorded after it.
		Assert.Equal("status 1 Done.", record.Last());
	}

	[Fact]
	public void Main_OnAGreekSiegeMap_LoadsTheGreekScenarioWithTheGreekBuildings()
	{
		// This "seed 4" line replaces the file's seed and picks the Greek siege map. The
		// replacement lines are compared in their recorded order.
		string[] record = RunExample("seed 4");

		Assert.Contains(record, line => line.StartsWith("scenario Quest01_C01Coast loaded: "));
		Assert.Equal(new[]
		{
			"replace Eg_Cap_Port with Gr_Cap_Port",
			"replace Eg_Cap_Embassy with Gr_Cap_Embassy",
			"replace Eg_Cap_Start_Bldg with Gr_Cap_Start_Bldg",
			"replace Eg_Cap_Resident03 with Gr_Cap_Resident03",
			"replace Eg_Cap_Warehouse03 with Gr_Cap_Warehouse03",
			"replace Eg_Cap_BasicStore01 with Gr_Cap_BasicStore01",
			"replace Eg_Van_Obelisk1 with Van_Cap_StatueWingedVictory"
		}, record.Where(line => line.StartsWith("replace ")));
		Assert.Equal("  effect SetTechStatus Player=2 Tech=TechArmorWall1 Status=2", Effects(record, "ENEMY_SET_TECH"));
		Assert.DoesNotContain(record, line => line.Contains("SET_VAR_SIEGEMAP"));
		Assert.Contains("  effect ModifyUnitCosts Player=3 Unit=Gr_Cap_Start_Bldg Food=1000 Wood=1000 Gold=0 Stone=1000", record);
		Assert.Equal("status 1 Done.", record.Last());
	}

	[Fact]
	public void Main_WithoutScenarioFile_FailsBeforeLoadingOrPlacingAnything()
	{
		// There is no scenarioFile variable here, so the expected record holds only two status
		// lines and nothing is loaded, replaced or placed. The first status line keeps a trailing
		// space because its text is empty.
		string[] record = Run("seed 1", "player 1 human");

		Assert.Equal(new[] { "status 0.01 ", "status 1 Failed to load. Invalid scenarioFile." }, record);
	}

	[Fact]
	public void Main_PlacesTheExternalObjectsAndSkipsTheUnplaceableOnes()
	{
		// Each word after "extern" is, in turn: type, name, area, team, count and data, and
		// options follow from the seventh word on. "Nowhere" is not a scenario area, "Banished"
		// has team -1, and "Empty" has no data word, so ExternObjGetData returns "".
		string[] record = Run(
			"seed 1",
			"player 1 human",
			"var scenarioFile Quest01",
			"extern proto Obelisk Quest_Area_B 0 2 Eg_Van_Obelisk1 indicator",
			"extern group Outpost Quest_Area_D 2 1 Camp_Eg_Outpost center rotate=Random",
			"extern proto Lost Nowhere 0 1 Eg_Chest",
			"extern proto Banished Quest_Area_A -1 1 Eg_Chest",
			"extern proto Empty Quest_Area_A 0 1");

		// Lines starting "place Group" come from the script's own groupings, so they are dropped
		// to leave only the external objects.
		string[] placed = record.Where(line => line.StartsWith("place ") && !line.StartsWith("place Group")).ToArray();
		Assert.Equal(2, placed.Length);
		Assert.StartsWith("place Obelisk ", placed[0]);
		// Each setter appends to mDetails, so the details appear in the order the script called
		// them. A count of 2 in the extern line becomes x2, and team 0 becomes player 0.
		Assert.EndsWith(" x2 for player 0 in area Quest_Area_B: indicator Effects\\GamePlay\\Highlight\\Highlight.xml, item Eg_Van_Obelisk1 x1 within 0 m, class questTargets", placed[0]);
		Assert.StartsWith("place Outpost ", placed[1]);
		Assert.EndsWith(" x1 for player 2 at the centre of area Quest_Area_D: grouping Camp_Eg_Outpost, off map ok True, class questTargets, rotation Random, rotate units False", placed[1]);
	}

	[Fact]
	public void GiveStartingUnits_PlacesTheUnitsButNothingForAMissingAreaOrNoUnits()
	{
		// Main runs first so the scenario's areas are loaded. The value of before marks where the
		// calls under test start recording.
		RandomMap.LoadQuest(new[] { "seed 1", "player 1 human", "var scenarioFile Quest01" }, AppContext.BaseDirectory);
		RMScript script = new RMScript();
		script.Main();
		int before = RandomMap.Record.Count;

		script.GiveStartingUnits("Guards", 1, new RMScript.UnitDataSet("Eg_Inf_Spearman", 3), "Quest_Area_A", 2f);
		script.GiveStartingUnits("Lost", 1, new RMScript.UnitDataSet("Eg_Inf_Spearman", 3), "Nowhere", 2f);
		script.GiveStartingUnits("Nobody", 1, new RMScript.UnitDataSet("Eg_Inf_Spearman", 0), "Quest_Area_A", 2f);

		// Only the Guards call may record a line, because "Nowhere" is not an area and a count of
		// 0 places nothing. Assert.Single fails on zero lines or on more than one.
		string placed = Assert.Single(RandomMap.Record.Skip(before));
		Assert.StartsWith("place Guards ", placed);
		// The unit count 3 becomes x3 on the placement, while each item is x1, clustered within
		// the 2 m distance.
		Assert.EndsWith(" x3 for player 1 in area Quest_Area_A: item Eg_Inf_Spearman x1 within 2 m", placed);
	}

	[Fact]
	public void Main_SplitsEachWaveIntoGroupsThatTakeTheSpawnAndTargetLocationsInTurn()
	{
		string[] record = RunExample();
		// These spots are in meters, written as GetTriggerLocationString formats them. The map is
		// 400 m wide, so a map fraction of 0.8 gives 320.
		string a = "320,0,320", b = "340,0,200", c = "200,0,340", d = "220,0,220", e = "160,0,160";
		// The groups are listed in creation order: two groups of 5 at 0 s, then groups of 2 every
		// 10 s from 170 s. Spawn points cycle a, b, c, and targets alternate e, d.
		var groups = new (int Seconds, int Count, string Spawn, string Target)[]
		{
			(0, 5, a, e), (0, 5, a, d),
			(170, 2, a, e), (180, 2, b, d), (190, 2, c, e), (200, 2, a, d), (210, 2, b, e)
		};

		Assert.Equal(groups.Length, record.Count(line => line.StartsWith("trigger ") && line.Contains("UtilsWA_GROUP_")));
		for (int i = 0; i < groups.Length; i++)
		{
			// CreateArmy numbers armies from 1 after LoadQuest resets the counter, so this assumes
			// these groups are the only armies created and that they are created in this order.
			int army = i + 1;
			Assert.Equal($"  condition Timer Seconds={groups[i].Seconds}\n"
				+ $"  effect ArmyDeploy Player=2 Army={army} Unit=Eg_Inf_Spearman Location={groups[i].Spawn} Count={groups[i].Count} Flags=true\n"
				+ $"  effect ArmyMove Player=2 Army={army} Location={groups[i].Target} Flags=true",
				Effects(record, $"UtilsWA_GROUP_{1001 + i}_TRIGGER_SPAWN"));
		}
	}

	[Theory]
	[InlineData(15, 0)]
	[InlineData(32, 2)]
	[InlineData(45, 4)]
	public void Main_SetsThePlayerTierFromTheLevelHeldWithin20To40(int level, int tier)
	{
		// The var line replaces any PlayerLevel set in quest.txt. The expected tiers are 0 below
		// 20, 4 above 40 and 2 for a level of 32.
		string[] record = RunExample($"var PlayerLevel {level}");

		Assert.Equal($"  effect QuestVarSet Var=GT_PlayerTier Value={tier}", Effects(record, "UtilsGT_TRACKING_1001"));
	}
}
