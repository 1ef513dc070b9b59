// Stands in for the game's map engine, which is not part of this project and is not rebuilt.
// The host's side loads a quest; every call that changes the map adds one readable line to
// Record. It records what the script asks for; it does not simulate a game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

public abstract class RandomMap
{
	private const float cMapMeters = 400f;

	private static Random s_Random = new Random(0);

	private static Dictionary<string, string> s_Variables = new Dictionary<string, string>();

	private static List<string> s_PlayerTypes = new List<string> { "gaia" };

	private static List<string[]> s_ExternObjects = new List<string[]>();

	private static Dictionary<string, Area> s_Areas = new Dictionary<string, Area>();

	private static List<float[]> s_UnitPositions = new List<float[]>();

	private static string s_Folder = ".";

	private static int s_NumArmies;

	private static int s_NumTriggers;

	/// <summary>
	/// What the script asked the engine to do, one line a call.
	/// </summary>
	public static List<string> Record { get; } = new List<string>();

	/// <summary>
	/// Player 0 (nature) included.
	/// </summary>
	public int cNumberPlayers = s_PlayerTypes.Count;

	public int cNumberExternalObjects = s_ExternObjects.Count;

	public Dictionary<string, List<Constraint>> mQuestTargetConstraints = new Dictionary<string, List<Constraint>>();

	public Dictionary<string, bool> mQuestTargetPlaceAtCenter = new Dictionary<string, bool>();

	public abstract void Main();

	/// <summary>
	/// The host's side: takes the lines of a quest file (seed, player, var and extern lines) and
	/// the folder its scenario files lie in, and clears what an earlier map left.
	/// </summary>
	public static void LoadQuest(string[] lines, string folder)
	{
		s_Folder = folder;
		s_Random = new Random(0);
		s_Variables.Clear();
		s_PlayerTypes = new List<string> { "gaia" };
		s_ExternObjects.Clear();
		s_Areas.Clear();
		s_UnitPositions.Clear();
		s_NumArmies = 0;
		s_NumTriggers = 0;
		Record.Clear();
		foreach (string line in lines)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2)
				continue;
			switch (words[0])
			{
			case "seed":
				s_Random = new Random(int.Parse(words[1]));
				break;
			case "player":
				int player = int.Parse(words[1]);
				while (s_PlayerTypes.Count <= player)
					s_PlayerTypes.Add("computer");
				s_PlayerTypes[player] = words[2];
				break;
			case "var":
				s_Variables[words[1]] = words.Length > 2 ? words[2] : "";
				break;
			case "extern":
				s_ExternObjects.Add(words.Skip(1).ToArray());
				break;
			}
		}
	}

	/// <summary>
	/// Both ends included.
	/// </summary>
	public static int RandInt(int min, int max)
	{
		return s_Random.Next(min, max + 1);
	}

	public static string VariableGet(string name, string defaultValue)
	{
		return s_Variables.TryGetValue(name, out string value) ? value : defaultValue;
	}

	public static int VariableGet(string name, int defaultValue)
	{
		return s_Variables.TryGetValue(name, out string value) ? int.Parse(value) : defaultValue;
	}

	public static void SetStatusText(string text, float progress)
	{
		Record.Add($"status {progress} {text}");
	}

	/// <summary>
	/// Reads the areas of the scenario file NAME.txt beside the quest: "area NAME X Z" lines, in
	/// map fractions. A missing file throws.
	/// </summary>
	public static void InitializeFromScenario(string name)
	{
		foreach (string line in File.ReadAllLines(Path.Combine(s_Folder, name + ".txt")))
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 4 && words[0] == "area")
			{
				Area area = new Area(words[1]);
				area.mLocX = float.Parse(words[2], CultureInfo.InvariantCulture);
				area.mLocZ = float.Parse(words[3], CultureInfo.InvariantCulture);
				s_Areas[area.mName] = area;
			}
		}
		Record.Add($"scenario {name} loaded: {string.Join(" ", s_Areas.Keys)}");
	}

	public static void SetSkipBeautify(bool skipFlag)
	{
		Record.Add($"skip beautify {skipFlag}");
	}

	public static void AddObjectReplacement(string from, string to)
	{
		Record.Add($"replace {from} with {to}");
	}

	public static Area FindArea(string name)
	{
		return s_Areas.TryGetValue(name, out Area area) ? area : null;
	}

	internal static void AddArea(Area area)
	{
		s_Areas[area.mName] = area;
	}

	public static float AreaTilesToFraction(int tiles)
	{
		return tiles / (cMapMeters * cMapMeters / 4f);
	}

	public static bool IsPlayerHuman(int player)
	{
		return s_PlayerTypes[player] == "human";
	}

	public static bool IsPlayerSpectator(int player)
	{
		return s_PlayerTypes[player] == "spectator";
	}

	private static string ExternWord(int i, int index)
	{
		return index < s_ExternObjects[i].Length ? s_ExternObjects[i][index] : "";
	}

	private static bool ExternOption(int i, string option)
	{
		return s_ExternObjects[i].Skip(6).Contains(option);
	}

	public static string ExternObjGetType(int i)
	{
		return ExternWord(i, 0);
	}

	public static string ExternObjGetName(int i)
	{
		return ExternWord(i, 1);
	}

	public static string ExternObjGetArea(int i)
	{
		return ExternWord(i, 2);
	}

	public static int ExternObjGetTeam(int i)
	{
		return int.Parse(ExternWord(i, 3));
	}

	public static int ExternObjGetCount(int i)
	{
		return int.Parse(ExternWord(i, 4));
	}

	public static string ExternObjGetData(int i)
	{
		return ExternWord(i, 5);
	}

	public static bool ExternObjGetForceToCenter(int i)
	{
		return ExternOption(i, "center");
	}

	public static bool ExternObjGetUseQuestTargetIndicator(int i)
	{
		return ExternOption(i, "indicator");
	}

	public static GroupingRotationType ExternObjGetGroupingRotationType(int i)
	{
		string option = s_ExternObjects[i].Skip(6).FirstOrDefault(word => word.StartsWith("rotate="));
		return option == null ? GroupingRotationType.None : Enum.Parse<GroupingRotationType>(option.Substring(7));
	}

	public static bool ExternObjGetGroupingRotateUnitOrientations(int i)
	{
		return ExternOption(i, "rotateunits");
	}

	public static int CreateArmy(int player, string name)
	{
		s_NumArmies++;
		Record.Add($"army {s_NumArmies} {name} for player {player}");
		return s_NumArmies;
	}

	public static void AddUnitsToArmy(int player, int armyID, int objectDefID)
	{
		Record.Add($"army {armyID} of player {player} takes the units of object {objectDefID}");
	}

	/// <summary>
	/// Gives a new unit at the spot in meters and returns its ID.
	/// </summary>
	internal static int AddUnit(float xMeters, float zMeters)
	{
		s_UnitPositions.Add(new float[] { xMeters, zMeters });
		return s_UnitPositions.Count - 1;
	}

	public static void GetUnitPosition(int unitID, out float xMeters, out float zMeters)
	{
		xMeters = s_UnitPositions[unitID][0];
		zMeters = s_UnitPositions[unitID][1];
	}

	public static string GetTriggerLocationString(float xMeters, float zMeters)
	{
		return string.Format(CultureInfo.InvariantCulture, "{0:0.##},0,{1:0.##}", xMeters, zMeters);
	}

	public static float XFractionToMeters(float fraction)
	{
		return fraction * cMapMeters;
	}

	public static float ZFractionToMeters(float fraction)
	{
		return fraction * cMapMeters;
	}

	/// <summary>
	/// Adds a trigger, which becomes the current one, and returns its ID.
	/// </summary>
	public static int TriggerAdd(string name, bool active, bool runImmediately, bool loop, int priority, bool flag6, bool flag7)
	{
		Record.Add($"trigger {s_NumTriggers} {name} active {active} runImmediately {runImmediately} loop {loop} priority {priority} flags {flag6} {flag7}");
		return s_NumTriggers++;
	}

	public static void TriggerAddCondition(string type, params (string Name, object Value)[] parameters)
	{
		Record.Add("  condition " + type + Describe(parameters));
	}

	public static void TriggerAddEffect(string type, params (string Name, object Value)[] parameters)
	{
		Record.Add("  effect " + type + Describe(parameters));
	}

	private static string Describe((string Name, object Value)[] parameters)
	{
		return string.Concat(parameters.Select(parameter => string.Format(CultureInfo.InvariantCulture, " {0}={1}", parameter.Name, parameter.Value)));
	}

	public static void SetTriggerActive(bool active)
	{
		Record.Add($"trigger {s_NumTriggers - 1} active {active}");
	}

	public static void SetTriggerPriority(int priority)
	{
		Record.Add($"trigger {s_NumTriggers - 1} priority {priority}");
	}

	public void SetQuestTargetPlaceAtCenter(string name, bool flag)
	{
		mQuestTargetPlaceAtCenter[name] = flag;
	}
}
