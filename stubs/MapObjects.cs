// Stands in for the game's map engine: its areas, classes, constraints, object definitions and
// groupings. Building and placing add a line to RandomMap.Record; nothing is simulated.
using System.Collections.Generic;

/// <summary>
/// Areas and placed objects collect their setters' settings as text and write them out, joined,
/// when an area is built or an object is placed. Object definitions and groupings take IDs from one
/// shared counter that starts at 1. Each placement registers a single unit at the spot, whatever
/// the count, and keeps only the last one for each player, so GetUnitPlacedOfPlayer throws for a
/// player that was never placed.
/// </summary>
public enum GroupingRotationType
{
	None,
	Random
}

public class Class
{
	public string mName;

	public Class(string name)
	{
		mName = name;
	}
}

public class Constraint
{
	public string mName;

	public Constraint(string name)
	{
		mName = name;
	}
}

public class EdgeDistanceConstraint : Constraint
{
	public EdgeDistanceConstraint(string name, Area area, float distance) : base($"{name} ({distance} m from the edge of {area.mName})")
	{
	}
}

public class ClassDistanceConstraint : Constraint
{
	public ClassDistanceConstraint(string name, Class otherClass, float distance) : base($"{name} ({distance} m from {otherClass.mName})")
	{
	}
}

public class Area
{
	public string mName;

	/// <summary>
	/// The area's position in map fractions.
	/// </summary>
	public float mLocX = 0.5f;

	public float mLocZ = 0.5f;

	private List<string> mDetails = new List<string>();

	public Area(string name)
	{
		mName = name;
	}

	public void SetAsPlayersArea(int player)
	{
		mDetails.Add($"for player {player}");
	}

	public void SetSize(float minFraction, float maxFraction)
	{
		mDetails.Add($"size {minFraction}-{maxFraction}");
	}

	public void AddToClass(Class areaClass)
	{
		mDetails.Add("class " + areaClass.mName);
	}

	public void SetTerrainType(string terrain)
	{
		mDetails.Add("terrain " + terrain);
	}

	public void SetToPlayerLoc(int player)
	{
		mDetails.Add($"at player {player}");
	}

	public void SetCoherence(float coherence)
	{
	}

	public void SetMinBlobs(int blobs)
	{
	}

	public void SetMaxBlobs(int blobs)
	{
	}

	public void SetWarnFailure(bool warn)
	{
	}

	public void SetQuest(bool quest)
	{
	}

	public void Build()
	{
		RandomMap.AddArea(this);
		RandomMap.Record.Add($"area {mName} built: {string.Join(", ", mDetails)}");
	}
}

/// <summary>
/// What object definitions and groupings share: classes, constraints and placing.
/// </summary>
public abstract class PlacedObject
{
	private static int s_NumObjects;

	public int mID = ++s_NumObjects;

	protected string mName;

	protected List<string> mDetails = new List<string>();

	private Dictionary<int, int> mUnitOfPlayer = new Dictionary<int, int>();

	protected PlacedObject(string name)
	{
		mName = name;
	}

	public void AddToClass(Class objectClass)
	{
		mDetails.Add("class " + objectClass.mName);
	}

	public void AddConstraint(Constraint constraint)
	{
		mDetails.Add("constraint " + constraint.mName);
	}

	public void PlaceInArea(int player, Area area, int count)
	{
		Place(player, count, "in area " + area.mName, area.mLocX, area.mLocZ);
	}

	public void PlaceAtAreaLoc(int player, Area area, int count)
	{
		Place(player, count, "at the centre of area " + area.mName, area.mLocX, area.mLocZ);
	}

	/// <summary>
	/// Places at a spot given in map fractions.
	/// </summary>
	public void PlaceAtLoc(int player, float xFraction, float zFraction, int count)
	{
		Place(player, count, $"at {RandomMap.GetTriggerLocationString(RandomMap.XFractionToMeters(xFraction), RandomMap.ZFractionToMeters(zFraction))}", xFraction, zFraction);
	}

	private void Place(int player, int count, string where, float xFraction, float zFraction)
	{
		RandomMap.Record.Add($"place {mName} (object {mID}) x{count} for player {player} {where}: {string.Join(", ", mDetails)}");
		mUnitOfPlayer[player] = RandomMap.AddUnit(RandomMap.XFractionToMeters(xFraction), RandomMap.ZFractionToMeters(zFraction));
	}

	public int GetUnitPlacedOfPlayer(int player)
	{
		return mUnitOfPlayer[player];
	}
}

public class ObjectDef : PlacedObject
{
	public ObjectDef(string name) : base(name)
	{
	}

	public bool AddItem(string unit, int count, float clusterDistance)
	{
		mDetails.Add($"item {unit} x{count} within {clusterDistance} m");
		return true;
	}

	public void SetQuestTargetIndicator(string effect)
	{
		mDetails.Add("indicator " + effect);
	}

	public void SetMinDistance(float distance)
	{
		mDetails.Add($"min distance {distance}");
	}

	public void SetMaxDistance(float distance)
	{
		mDetails.Add($"max distance {distance}");
	}
}

public class Grouping : PlacedObject
{
	public Grouping(string name, string data) : base(name)
	{
		mDetails.Add("grouping " + data);
	}

	public void SetGroupingPlaceOffMapOK(bool ok)
	{
		mDetails.Add($"off map ok {ok}");
	}

	public void SetRotationType(GroupingRotationType rotationType)
	{
		mDetails.Add($"rotation {rotationType}");
	}

	public void SetRotateUnitOrientations(bool rotate)
	{
		mDetails.Add($"rotate units {rotate}");
	}
}
