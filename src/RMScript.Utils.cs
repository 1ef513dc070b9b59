using System.Collections.Generic;

public partial class RMScript : RandomMap
{
	public struct ExternalObjectSet
	{
		public Dictionary<string, ObjectDef> ObjectList;

		public Dictionary<string, Grouping> GroupingList;
	}

	public class TerrainData
	{
		public string Name;

		public TerrainData(string strName)
		{
			Name = strName;
		}
	}

	public class UnitDataSet
	{
		public string UnitType;

		public int UnitCount;

		public UnitDataSet(string strUnitType, int nUnitCount)
		{
			UnitType = strUnitType;
			UnitCount = nUnitCount;
		}
	}

	public class FactoryTechInfo
	{
	}

	public class UnitTechInfo
	{
	}

	public class MiscTechInfo
	{
	}

	public class MilestoneTechInfo
	{
	}

	public class AnimalCollective
	{
	}

	public enum TerrainPickerRegionType
	{
	}

	private int _gtPlayerLevel;

	/// <summary>
	/// Creates a trigger, which becomes the current one for the conditions and effects that follow,
	/// and returns its ID. The priority defaults to 3; fast spawners are raised to 4.
	/// </summary>
	private int CreateTrigger(string strName, bool bActive, bool bRunImmediately, bool bLoop = false, int nPriority = 3, bool bFlag6 = false, bool bFlag7 = false)
	{
		return RandomMap.TriggerAdd(strName, bActive, bRunImmediately, bLoop, nPriority, bFlag6, bFlag7);
	}

	/// <summary>
	/// The current trigger waits nSeconds.
	/// </summary>
	private void TriggerCondition_Timer(float nSeconds)
	{
		RandomMap.TriggerAddCondition("Timer", ("Seconds", nSeconds));
	}

	/// <summary>
	/// The current trigger fires only while the quest var compares to nValue by strOp.
	/// </summary>
	private void TriggerCondition_QuestVarCheck(string strVarName, string strOp, int nValue)
	{
		RandomMap.TriggerAddCondition("QuestVarCheck", ("Var", strVarName), ("Op", strOp), ("Value", nValue));
	}

	/// <summary>
	/// The current trigger fires only while the player's population compares to nValue by strOp.
	/// </summary>
	private void TriggerCondition_PlayerPopulation(int nPlayerID, string strOp, int nValue)
	{
		RandomMap.TriggerAddCondition("PlayerPopulation", ("Player", nPlayerID), ("Op", strOp), ("Value", nValue));
	}

	/// <summary>
	/// The current trigger fires only while the player's count of strUnit compares to nCount by strOp.
	/// </summary>
	private void TriggerCondition_PlayerUnitCount(int nPlayerID, string strUnit, string strOp, int nCount)
	{
		RandomMap.TriggerAddCondition("PlayerUnitCount", ("Player", nPlayerID), ("Unit", strUnit), ("Op", strOp), ("Count", nCount));
	}

	/// <summary>
	/// The current trigger fires only while the army's distance to strLocation compares to nDistance by strOp.
	/// </summary>
	private void TriggerCondition_ArmyDistanceToPoint(int nPlayerID, int nArmyID, string strLocation, string strOp, float nDistance)
	{
		RandomMap.TriggerAddCondition("ArmyDistanceToPoint", ("Player", nPlayerID), ("Army", nArmyID), ("Location", strLocation), ("Op", strOp), ("Distance", nDistance));
	}

	/// <summary>
	/// The current trigger deploys nCount units of strUnit at strLocation into the army.
	/// </summary>
	private void TriggerEffect_ArmyDeploy(int nPlayerID, int nArmyID, string strUnit, string strLocation, int nCount, string strFlags)
	{
		RandomMap.TriggerAddEffect("ArmyDeploy", ("Player", nPlayerID), ("Army", nArmyID), ("Unit", strUnit), ("Location", strLocation), ("Count", nCount), ("Flags", strFlags));
	}

	/// <summary>
	/// The current trigger moves the army to strLocation; when nTriggerToFire is above -1 it also
	/// fires that trigger.
	/// </summary>
	private void TriggerEffect_ArmyMove(int nPlayerID, int nArmyID, string strLocation, string strFlags, int nTriggerToFire = -1)
	{
		RandomMap.TriggerAddEffect("ArmyMove", ("Player", nPlayerID), ("Army", nArmyID), ("Location", strLocation), ("Flags", strFlags));
		if (nTriggerToFire > -1)
		{
			TriggerEffect_FireEvent(nTriggerToFire);
		}
	}

	/// <summary>
	/// The current trigger fires the trigger nTriggerID.
	/// </summary>
	private void TriggerEffect_FireEvent(int nTriggerID)
	{
		RandomMap.TriggerAddEffect("FireEvent", ("Trigger", nTriggerID));
	}

	/// <summary>
	/// The current trigger sets the quest var to nValue.
	/// </summary>
	private void TriggerEffect_QuestVarSet(string strVarName, int nValue)
	{
		RandomMap.TriggerAddEffect("QuestVarSet", ("Var", strVarName), ("Value", nValue));
	}

	/// <summary>
	/// The current trigger completes the objective of the quest nQuestID.
	/// </summary>
	private void TriggerEffect_QuestObjectiveComplete(int nQuestID, string strObjective)
	{
		RandomMap.TriggerAddEffect("QuestObjectiveComplete", ("Quest", nQuestID), ("Objective", strObjective));
	}

	/// <summary>
	/// Returns the named area's position as a trigger location, or null when the area is unknown.
	/// </summary>
	private string UtilsAH_ConvertAreaToTriggerString(string strAreaName)
	{
		Area area = RandomMap.FindArea(strAreaName);
		if (area == null)
		{
			return null;
		}
		return RandomMap.GetTriggerLocationString(RandomMap.XFractionToMeters(area.mLocX), RandomMap.ZFractionToMeters(area.mLocZ));
	}

	/// <summary>
	/// Places the grouping strGrouping for the player at the spot in meters, named from strPrefix
	/// and nIndex, turned at random when bRotate.
	/// </summary>
	private void UtilsAH_AddGrouping(int nPlayerID, string strGrouping, float xMeters, float zMeters, string strPrefix, int nIndex, bool bRotate)
	{
		Grouping grouping = new Grouping(strPrefix + nIndex + "_GROUPING", strGrouping);
		grouping.SetRotationType(bRotate ? GroupingRotationType.Random : GroupingRotationType.None);
		grouping.PlaceAtLoc(nPlayerID, xMeters / RandomMap.XFractionToMeters(1f), zMeters / RandomMap.ZFractionToMeters(1f), 1);
	}

	/// <summary>
	/// One trigger named strTriggerName, waiting nDelay seconds when above 0, makes each tech active
	/// for the player.
	/// </summary>
	private void UtilsCT_SetTechActive(List<string> techs, int nPlayerID, string strTriggerName, float nDelay)
	{
		CreateTrigger(strTriggerName, true, false);
		if (nDelay > 0f)
		{
			TriggerCondition_Timer(nDelay);
		}
		foreach (string tech in techs)
		{
			RandomMap.TriggerAddEffect("SetTechStatus", ("Player", nPlayerID), ("Tech", tech), ("Status", m_TechStatusActive));
		}
	}

	/// <summary>
	/// Gives the player's strUnit these costs.
	/// </summary>
	private void UtilsCT_ModifyUnitCosts(int nPlayerID, string strUnit, float nFood, float nWood, float nGold, float nStone)
	{
		CreateTrigger("UtilsCT_TRIGGER_" + m_CurrentCTTriggerIndex++, true, false);
		RandomMap.TriggerAddEffect("ModifyUnitCosts", ("Player", nPlayerID), ("Unit", strUnit), ("Food", nFood), ("Wood", nWood), ("Gold", nGold), ("Stone", nStone));
	}

	/// <summary>
	/// Gives the player's strUnit the two health values as they are.
	/// </summary>
	private void UtilsCT_ModifyUnitHealth(int nPlayerID, string strUnit, float nValue1, float nValue2)
	{
		CreateTrigger("UtilsCT_TRIGGER_" + m_CurrentCTTriggerIndex++, true, false);
		RandomMap.TriggerAddEffect("ModifyUnitHealth", ("Player", nPlayerID), ("Unit", strUnit), ("Value1", nValue1), ("Value2", nValue2));
	}

	/// <summary>
	/// Gives the player's strUnit the four melee damage values as they are.
	/// </summary>
	private void UtilsCT_ModifyUnitMeleeDPS(int nPlayerID, string strUnit, float nValue1, float nValue2, float nValue3, float nValue4)
	{
		CreateTrigger("UtilsCT_TRIGGER_" + m_CurrentCTTriggerIndex++, true, false);
		RandomMap.TriggerAddEffect("ModifyUnitMeleeDPS", ("Player", nPlayerID), ("Unit", strUnit), ("Value1", nValue1), ("Value2", nValue2), ("Value3", nValue3), ("Value4", nValue4));
	}

	/// <summary>
	/// Starts the day and night cycle at nStart, once a map.
	/// </summary>
	private void UtilsCT_StartDayNightCycle(float nStart)
	{
		if (m_TODStarted)
		{
			return;
		}
		m_TODStarted = true;
		CreateTrigger("UtilsCT_TRIGGER_" + m_CurrentCTTriggerIndex++, true, false);
		RandomMap.TriggerAddEffect("StartDayNightCycle", ("Start", nStart));
	}

	/// <summary>
	/// Splits nCount units of strUnit into nGroups groups; group i spawns into a new army at
	/// nStartTime + i * nInterval seconds from spawnLocs[i % n] and moves to targetLocs[i % m].
	/// </summary>
	private void UtilsWA_SpawnWave(float nStartTime, int nPlayerID, string strUnit, int nCount, int nGroups, float nInterval, List<string> spawnLocs, List<string> targetLocs)
	{
		for (int i = 0; i < nGroups; i++)
		{
			string prefix = "UtilsWA_GROUP_" + m_CurrentGroupIndex;
			int armyID = RandomMap.CreateArmy(nPlayerID, prefix + "_ARMY");
			CreateTrigger(prefix + "_TRIGGER_SPAWN", true, false);
			TriggerCondition_Timer(nStartTime + i * nInterval);
			// The first nCount % nGroups groups take one unit more, so all nCount units spawn.
			TriggerEffect_ArmyDeploy(nPlayerID, armyID, strUnit, spawnLocs[i % spawnLocs.Count], nCount / nGroups + (i < nCount % nGroups ? 1 : 0), "true");
			TriggerEffect_ArmyMove(nPlayerID, armyID, targetLocs[i % targetLocs.Count], "true");
			m_CurrentGroupIndex++;
		}
	}

	/// <summary>
	/// Reads the human player's level, once.
	/// </summary>
	private void UtilsGT_PreInit()
	{
		if (_gtPreInitComplete)
		{
			return;
		}
		_gtPreInitComplete = true;
		_gtPlayerLevel = RandomMap.VariableGet("PlayerLevel", _gtStartingPlayerLevel);
	}

	/// <summary>
	/// Sets the quest var _gtPlayerTier to the player's tier, 0 to 4, once.
	/// </summary>
	private void UtilsGT_Init()
	{
		if (_gtInitComplete)
		{
			return;
		}
		_gtInitComplete = true;
		int level = System.Math.Clamp(_gtPlayerLevel, _gtStartingPlayerLevel, _gtMaxPlayerLevel);
		CreateTrigger("UtilsGT_TRACKING_" + _gtCurrentTrackingIndex++, true, false);
		TriggerEffect_QuestVarSet(_gtPlayerTier, (level - _gtStartingPlayerLevel) / _gtLevelsPerTier);
	}

	/// <summary>
	/// Selects the named terrain into selectedData and returns it, or null when the picker has none
	/// of that name. The first call fills the picker.
	/// </summary>
	private TerrainData GetTerrain(string strName)
	{
		if (!isTerrainPickerInitalized)
		{
			isTerrainPickerInitalized = true;
			foreach (string terrain in new string[] { "Egyptian Sand", "Greek Coast", "Greek Inland" })
			{
				terrainList.Add(terrain, new TerrainData(terrain));
			}
		}
		terrainList.TryGetValue(strName, out selectedData);
		return selectedData;
	}
}
