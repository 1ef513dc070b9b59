/*
 * Builds a quest map from a scenario file named by the "scenarioFile" variable, then sets up the
 * human player, the enemy and the ally with randomly rolled variants. Main runs a fixed order:
 * PreInitSetup rolls the siege and Greek flags and may change the scenario name, terrain and
 * building names, and only then is the scenario loaded and the players set up. The two
 * Core_MakeCamp methods place a spawner unit and chain spawn, move and loop triggers for it. Both
 * share m_CurrentCampIndex to give each camp's triggers, armies and objects their own names.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
	/// <summary>
	/// Terrain data keyed by name.
	/// </summary>
	public Dictionary<string, TerrainData> terrainList = new Dictionary<string, TerrainData>();

	/// <summary>
	/// Animal sets keyed by region type.
	/// </summary>
	public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, AnimalCollective>();

	private Class playerGroupingClass = new Class("player Grouping");

	private string m_PopupTextResourceBonus = "{61954}";

	/// <summary>
	/// Trigger-name counters start at 1001 and are meant to be incremented by the code that uses
	/// them, giving each generated name its own number.
	/// </summary>
	private int m_CurrentCTTriggerIndex = 1001;

	private int m_CurrentCHTriggerIndex = 1001;

	private int m_TechStatusActive = 2;

	private int m_TechStatusObtainable = 1;

	/// <summary>
	/// One starting tech per civilization row; the three age tables below have eight matching rows
	/// with three columns each.
	/// </summary>
	private int[] m_TechData_Start = new int[] { 74, 113, 780, 833, 1916, 1420, 1576, 2364 };

	private int[,] m_TechData_Age = new int[,]
	{
		{ 0, 1, 2 },
		{ 110, 111, 112 },
		{ 773, 774, 775 },
		{ 830, 831, 832 },
		{ 1917, 1918, 1919 },
		{ 1483, 1418, 1419 },
		{ 1573, 1574, 1575 },
		{ 2365, 2366, 2367 }
	};

	private int[,] m_TechData_ChampionAge = new int[,]
	{
		{ 0, 1498, 1179 },
		{ 110, 111, 112 },
		{ 1777, 1499, 1181 },
		{ 1757, 1500, 1180 },
		{ 1917, 1992, 1993 },
		{ 1483, 1501, 1505 },
		{ 1744, 1646, 1648 },
		{ 2365, 2467, 2468 }
	};

	/// <summary>
	/// A value of -1 marks a row or column with no tech.
	/// </summary>
	private int[,] m_TechData_DummyAge = new int[,]
	{
		{ -1, -1, -1 },
		{ 442, 443, 444 },
		{ -1, -1, -1 },
		{ -1, -1, -1 },
		{ -1, -1, -1 },
		{ 1484, -1, -1 },
		{ -1, -1, -1 },
		{ -1, -1, -1 }
	};

	private int _gtCurrentTrackingIndex = 1001;

	private readonly int _gtLevelsPerTier = 5;

	private readonly int _gtMaxPlayerLevel = 40;

	/// <summary>
	/// These three arrays are parallel, with five entries each.
	/// </summary>
	private readonly float[] _gtNuggetHp = new float[] { 150f, 180f, 225f, 450f, 700f };

	private readonly float[] _gtNuggetMeleeDps = new float[] { 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };

	private readonly float[] _gtNuggetRangedDps = new float[] { 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };

	private readonly string _gtPlayerTier = "GT_PlayerTier";

	private readonly int _gtStartingPlayerLevel = 20;

	/// <summary>
	/// Shared by both Core_MakeCamp methods, so camps made by either one never reuse an index.
	/// </summary>
	private int m_CurrentCampIndex = 1001;

	private int m_CurrentGroupIndex = 1001;

	private int m_CurrentForceCompleteIndex = 1;

	private int m_CurrentObjectIndex = 1;

	private int m_CurrentAreaIndex = 1;

	/// <summary>
	/// Cap on the owning player's population; every camp spawn trigger stops firing while the
	/// population is at or above it.
	/// </summary>
	private int m_MaxPopAllowed = 180;

	private int m_HumanPlayerID = 1;

	private int m_EnemyPlayerID = 2;

	private int m_AllyPlayerID = 3;

	/// <summary>
	/// These defaults are Egyptian; PreInitSetup swaps them for Greek names on a Greek map before
	/// SetupAlly reads them.
	/// </summary>
	private string m_DefaultTerrain = "Egyptian Sand";

	private string m_AllyPort = "Eg_Cap_Port";

	private string m_AllyEmbassy = "Eg_Cap_Embassy";

	private string m_AllyStartBldg = "Eg_Cap_Start_Bldg";

	private string m_AllyResidence = "Eg_Cap_Resident03";

	private string m_AllyWarehouse = "Eg_Cap_Warehouse03";

	private string m_AllyCraftStore = "Eg_Cap_BasicStore01";

	private string m_AllyMarker = "Eg_Van_Obelisk1";

	/// <summary>
	/// Places one spawner unit in spawnArea and builds the trigger chain that deploys strDeployUnit
	/// beside it, returning the spawn trigger's ID. It returns -1 and makes nothing when the area
	/// is null or the spawner name is empty; that early exit leaves m_CurrentCampIndex unchanged.
	/// Names come from the prefix plus the index, so the first camp gets
	/// "UtilsCA_CAMPA_1001_FACTORY" and "UtilsCA_CAMPA_1001_ARMY_DEPLOY". A caller can pass
	/// nPredefinedArmyID so that several camps feed one army; -1 makes a new army.
	/// </summary>
	private int Core_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, int nPredefinedArmyID)
	{
		if (spawnArea == null || string.IsNullOrEmpty(strFactoryUnit))
		{
			return -1;
		}
		float xMeters = 0f;
		float zMeters = 0f;
		string prefix = "UtilsCA_CAMPA_";
		string spawnLocation = null;
		int loopTriggerID = -1;
		int moveTriggerID = -1;
		int spawnTriggerID = -1;
		int spawnArmyID = -1;
		int deployArmyID = nPredefinedArmyID;
		if (deployArmyID == -1)
		{
			deployArmyID = RandomMap.CreateArmy(playerID, prefix + m_CurrentCampIndex + "_ARMY_DEPLOY");
		}
		ObjectDef objectDef = new ObjectDef(prefix + m_CurrentCampIndex + "_FACTORY");
		objectDef.AddItem(strFactoryUnit, 1, 0f);
		objectDef.AddToClass(cSpawnerClass);
		// A zero or negative distance adds no constraint.
		if (nEdgeDist > 0f)
		{
			objectDef.AddConstraint(new EdgeDistanceConstraint(prefix + m_CurrentCampIndex + "_EDGE", spawnArea, nEdgeDist));
		}
		if (nClassDist > 0f)
		{
			objectDef.AddConstraint(new ClassDistanceConstraint(prefix + m_CurrentCampIndex + "_CLASS", cSpawnerClass, nClassDist));
		}
		objectDef.PlaceInArea(playerID, spawnArea, 1);
		// Placement decides the exact spot, so the real position is read back from the placed
		// unit; spawns and the grouping use that position rather than the area.
		RandomMap.GetUnitPosition(objectDef.GetUnitPlacedOfPlayer(playerID), out xMeters, out zMeters);
		spawnLocation = RandomMap.GetTriggerLocationString(xMeters, zMeters);
		// The spawner goes into its own army so the spawn trigger can test where it is.
		spawnArmyID = RandomMap.CreateArmy(playerID, prefix + m_CurrentCampIndex + "_ARMY_SPAWN");
		RandomMap.AddUnitsToArmy(playerID, spawnArmyID, objectDef.mID);
		if (!string.IsNullOrEmpty(strCampGrouping))
		{
			// The grouping is placed at the spawner's position shifted by the offsets.
			UtilsAH_AddGrouping(playerID, strCampGrouping, xMeters + offsetX, zMeters + offsetZ, prefix, m_CurrentCampIndex, bRotate);
		}
		if (!string.IsNullOrEmpty(strTargetLoc))
		{
			if (bForceArmy)
			{
				// The loop trigger repeats the move order every 19 s; the move effect below starts it.
				loopTriggerID = CreateTrigger(prefix + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
				TriggerCondition_Timer(19f);
				TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, "true");
			}
			// loopTriggerID is still -1 here when bForceArmy is false.
			moveTriggerID = CreateTrigger(prefix + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
			TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, "true", loopTriggerID);
		}
		// The spawn trigger loops and deploys one unit per firing; it fires only while the factory
		// army is within 10 m of its own placed position, the player's population is under
		// m_MaxPopAllowed and the quest var ATTACK_COMPLETE is still 0.
		spawnTriggerID = CreateTrigger(prefix + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);
		TriggerCondition_Timer(nSpawnInterval);
		// A spawner army always exists on this path, so the distance test is always added here.
		if (spawnArmyID > -1)
		{
			TriggerCondition_ArmyDistanceToPoint(playerID, spawnArmyID, spawnLocation, "<", 10f);
		}
		// With MaintainCount above 0, spawning also waits until the player has fewer than that
		// many deploy units; 0 or less spawns with no count limit.
		if (MaintainCount > 0)
		{
			TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
		}
		if (!string.IsNullOrEmpty(strReqQuestVar))
		{
			TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
		}
		TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
		TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
		TriggerEffect_ArmyDeploy(playerID, deployArmyID, strDeployUnit, spawnLocation, 1, "true");
		// Each spawn fires the move trigger, sending the deploy army toward strTargetLoc.
		if (moveTriggerID > -1)
		{
			TriggerEffect_FireEvent(moveTriggerID);
		}
		// The calls without a trigger ID act on the most recently created trigger, so this
		// deactivates the spawn trigger; it must come before the start trigger is created, or the
		// start trigger would be switched off instead. After nStartDelay seconds the start trigger
		// fires the spawn trigger.
		if (nStartDelay > 0f)
		{
			RandomMap.SetTriggerActive(active: false);
			CreateTrigger(prefix + m_CurrentCampIndex + "_TRIGGER_START", true, false);
			TriggerCondition_Timer(nStartDelay);
			TriggerEffect_FireEvent(spawnTriggerID);
		}
		m_CurrentCampIndex++;
		return spawnTriggerID;
	}

	/// <summary>
	/// Same chain as Core_MakeCampInArea, but placed near a fixed point, with an optional spawner,
	/// caller-supplied constraints, a placement distance range and a loop delay instead of the
	/// fixed 19 s.
	/// </summary>
	private int Core_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, float locX, float locZ, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, List<Constraint> factoryConstraints, float minFactoryDistance, float maxFactoryDistance, float nLoopDelay, int nPredefinedArmyID)
	{
		float xMeters = 0f;
		float zMeters = 0f;
		string prefix = "UtilsCA_CAMPL_";
		string spawnLocation = null;
		int loopTriggerID = -1;
		int moveTriggerID = -1;
		int spawnTriggerID = -1;
		int spawnArmyID = -1;
		int deployArmyID = nPredefinedArmyID;
		if (deployArmyID == -1)
		{
			deployArmyID = RandomMap.CreateArmy(playerID, prefix + m_CurrentCampIndex + "_ARMY_DEPLOY");
		}
		// Without a spawner name no unit is placed and spawnArmyID stays -1, so the spawn trigger
		// has no distance condition and units appear at the point itself.
		if (!string.IsNullOrEmpty(strFactoryUnit))
		{
			ObjectDef objectDef = new ObjectDef(prefix + m_CurrentCampIndex + "_FACTORY");
			objectDef.AddItem(strFactoryUnit, 1, 0f);
			objectDef.SetMinDistance(minFactoryDistance);
			objectDef.SetMaxDistance(maxFactoryDistance);
			objectDef.AddToClass(cSpawnerClass);
			// A null list adds no extra constraints.
			if (factoryConstraints != null)
			{
				foreach (Constraint factoryConstraint in factoryConstraints)
				{
					objectDef.AddConstraint(factoryConstraint);
				}
			}
			objectDef.PlaceAtLoc(playerID, locX, locZ, 1);
			RandomMap.GetUnitPosition(objectDef.GetUnitPlacedOfPlayer(playerID), out xMeters, out zMeters);
			spawnLocation = RandomMap.GetTriggerLocationString(xMeters, zMeters);
			spawnArmyID = RandomMap.CreateArmy(playerID, prefix + m_CurrentCampIndex + "_ARMY_SPAWN");
			RandomMap.AddUnitsToArmy(playerID, spawnArmyID, objectDef.mID);
		}
		else
		{
			// locX and locZ are map fractions here and are converted to meters for the trigger
			// location string.
			xMeters = RandomMap.XFractionToMeters(locX);
			zMeters = RandomMap.ZFractionToMeters(locZ);
			spawnLocation = RandomMap.GetTriggerLocationString(xMeters, zMeters);
		}
		if (!string.IsNullOrEmpty(strCampGrouping))
		{
			UtilsAH_AddGrouping(playerID, strCampGrouping, xMeters + offsetX, zMeters + offsetZ, prefix, m_CurrentCampIndex, bRotate);
		}
		if (!string.IsNullOrEmpty(strTargetLoc))
		{
			if (bForceArmy)
			{
				loopTriggerID = CreateTrigger(prefix + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
				TriggerCondition_Timer(nLoopDelay);
				TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, "true");
			}
			moveTriggerID = CreateTrigger(prefix + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
			TriggerEffect_ArmyMove(playerID, deployArmyID, strTargetLoc, "true", loopTriggerID);
		}
		spawnTriggerID = CreateTrigger(prefix + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);
		// Short intervals get priority 4: an interval of 5 s does, 6 s does not.
		if (nSpawnInterval <= 5f)
		{
			RandomMap.SetTriggerPriority(4);
		}
		TriggerCondition_Timer(nSpawnInterval);
		if (spawnArmyID > -1)
		{
			TriggerCondition_ArmyDistanceToPoint(playerID, spawnArmyID, spawnLocation, "<", 10f);
		}
		if (MaintainCount > 0)
		{
			TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
		}
		if (!string.IsNullOrEmpty(strReqQuestVar))
		{
			TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
		}
		TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
		TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
		TriggerEffect_ArmyDeploy(playerID, deployArmyID, strDeployUnit, spawnLocation, 1, "true");
		if (moveTriggerID > -1)
		{
			TriggerEffect_FireEvent(moveTriggerID);
		}
		if (nStartDelay > 0f)
		{
			RandomMap.SetTriggerActive(active: false);
			CreateTrigger(prefix + m_CurrentCampIndex + "_TRIGGER_START", true, false);
			TriggerCondition_Timer(nStartDelay);
			TriggerEffect_FireEvent(spawnTriggerID);
		}
		m_CurrentCampIndex++;
		return spawnTriggerID;
	}

	/// <summary>
	/// Entry point; it stops with a failure status and builds nothing when the scenarioFile
	/// variable is empty.
	/// </summary>
	public override void Main()
	{
		UtilsGT_PreInit();
		RandomMap.SetStatusText("", 0.01f);
		m_ScenarioFile = RandomMap.VariableGet("scenarioFile", "");
		if (string.IsNullOrEmpty(m_ScenarioFile))
		{
			RandomMap.SetStatusText("Failed to load. Invalid scenarioFile.", 1f);
			return;
		}
		// Must run before terrain lookup and scenario loading, since it can change
		// m_DefaultTerrain, append a suffix to m_ScenarioFile and register object replacements.
		PreInitSetup();
		GetTerrain(m_DefaultTerrain);
		RandomMap.InitializeFromScenario(m_ScenarioFile);
		RandomMap.SetSkipBeautify(skipFlag: true);
		Class cNoSpawningClass = new Class("questTargets");
		new ClassDistanceConstraint("quest target constraint", cNoSpawningClass, 30f);
		// Places the scenario's external objects, passing cNoSpawningClass and a distance of 0.
		PlaceExternalObjects(cNoSpawningClass, 0f);
		UtilsGT_Init();
		UtilsCT_StartDayNightCycle(-1);
		// The setup order is player, enemy, ally; SetupEnemy and SetupAlly read the flags and
		// names set by PreInitSetup.
		SetupPlayer();
		SetupEnemy();
		SetupAlly();
		RandomMap.SetStatusText("Done.", 1f);
	}

	/// <summary>
	/// Rolls the map variant; the draws use inclusive ranges, as the switch cases elsewhere rely
	/// on.
	/// </summary>
	private void PreInitSetup()
	{
		// True for draws 5 to 7 out of 1 to 7.
		m_IsSiege = RandomMap.RandInt(1, 7) > 4;
		m_IsGreekMap = RandomMap.RandInt(1, 2) > 1;
		m_IsGreekEnemy = RandomMap.RandInt(1, 2) > 1;
		// On a Greek map every Egyptian ally building in the scenario is replaced with its Greek
		// version. The m_Ally fields are updated as well, so later cost and health changes hit the
		// buildings that are actually placed.
		if (m_IsGreekMap)
		{
			if (RandomMap.RandInt(1, 2) == 1)
			{
				m_ScenarioFile += "_C01Coast";
				m_DefaultTerrain = "Greek Coast";
			}
			else
			{
				m_ScenarioFile += "_C01Inland";
				m_DefaultTerrain = "Greek Inland";
			}
			m_AllyPort = "Gr_Cap_Port";
			m_AllyEmbassy = "Gr_Cap_Embassy";
			m_AllyStartBldg = "Gr_Cap_Start_Bldg";
			m_AllyResidence = "Gr_Cap_Resident03";
			m_AllyWarehouse = "Gr_Cap_Warehouse03";
			m_AllyCraftStore = "Gr_Cap_BasicStore01";
			m_AllyMarker = "Van_Cap_StatueWingedVictory";
			RandomMap.AddObjectReplacement("Eg_Cap_Port", m_AllyPort);
			RandomMap.AddObjectReplacement("Eg_Cap_Embassy", m_AllyEmbassy);
			RandomMap.AddObjectReplacement("Eg_Cap_Start_Bldg", m_AllyStartBldg);
			RandomMap.AddObjectReplacement("Eg_Cap_Resident03", m_AllyResidence);
			RandomMap.AddObjectReplacement("Eg_Cap_Warehouse03", m_AllyWarehouse);
			RandomMap.AddObjectReplacement("Eg_Cap_BasicStore01", m_AllyCraftStore);
			RandomMap.AddObjectReplacement("Eg_Van_Obelisk1", m_AllyMarker);
		}
	}

	/// <summary>
	/// Adds two objective triggers, then rolls priests, a special group and two infantry groups for
	/// the human player. QuestID defaults to -1 when the variable is unset.
	/// </summary>
	private void SetupPlayer()
	{
		int questID = RandomMap.VariableGet("QuestID", -1);
		// Completes the quest objective once ClearedEnemies01_COMPLETE rises above 0.
		CreateTrigger("_OBJECTIVE01_CHECK", true, true, false, 4, false, false);
		TriggerCondition_QuestVarCheck("ClearedEnemies01_COMPLETE", ">", 0);
		TriggerEffect_QuestObjectiveComplete(questID, "ClearedEnemies01");
		CreateTrigger("_OBJECTIVE02_CHECK", true, true, false, 4, false, false);
		TriggerCondition_QuestVarCheck("ClearedEnemies02_COMPLETE", ">", 0);
		TriggerEffect_QuestObjectiveComplete(questID, "ClearedEnemies02");
		int infantryCount = 0;
		int specialCount = 0;
		int priestCount = 0;
		string greekInfantryUnit = null;
		string egyptianInfantryUnit = null;
		string specialUnit = null;
		string priestUnit = null;
		string infantryOrigin = "Player1";
		string specialOrigin = "Player2";
		string priestOrigin = "Player3";
		// Set by the Ra priest roll and by the ram or siege tower rolls; it raises every infantry
		// count by half. For example, priest case 2 with infantry case 2 gives 9 Hypaspists and 9
		// Axemen instead of 6 each.
		bool bMoreInfantry = false;
		switch (RandomMap.RandInt(1, 4))
		{
		case 1:
			priestUnit = "Gr_Spc_Priest";
			priestCount = 4;
			break;
		case 2:
			priestUnit = "Eg_Spc_PriestRa";
			priestCount = 6;
			bMoreInfantry = true;
			break;
		case 3:
			priestUnit = "Eg_Spc_PriestPtah";
			priestCount = 6;
			break;
		case 4:
			priestUnit = "Gr_Spc_Priest";
			priestCount = 4;
			break;
		}
		// Each case picks a siege unit when m_IsSiege is set and a regular unit otherwise; the
		// ship picks spawn from area "Player4" instead of "Player2".
		switch (RandomMap.RandInt(1, 11))
		{
		case 1:
			if (m_IsSiege)
			{
				specialUnit = "Gr_Sie_BatteringRam";
				specialCount = 4;
				bMoreInfantry = true;
			}
			else
			{
				specialUnit = "Eg_Inf_Khopesh_C";
				specialCount = 6;
			}
			break;
		case 2:
			if (m_IsSiege)
			{
				specialUnit = "Gr_Sie_Ballista";
				specialCount = 2;
			}
			else
			{
				specialUnit = "Eg_Arc_NomadArc_C";
				specialCount = 6;
			}
			break;
		case 3:
			if (m_IsSiege)
			{
				specialUnit = "Gr_Sie_Palintonon";
				specialCount = 2;
			}
			else
			{
				specialUnit = "Eg_Inf_NomadInf_C";
				specialCount = 6;
			}
			break;
		case 4:
			if (m_IsSiege)
			{
				specialUnit = "Eg_Sie_SiegeTower";
				specialCount = 4;
				bMoreInfantry = true;
			}
			else
			{
				specialUnit = "Eg_Cav_NomadCav_C";
				specialCount = 2;
			}
			break;
		case 5:
			if (m_IsSiege)
			{
				specialUnit = "Eg_Sie_Catapult";
				specialCount = 2;
			}
			else
			{
				specialUnit = "Eg_Cav_EliteElephant_C";
				specialCount = 1;
			}
			break;
		case 6:
			if (m_IsSiege)
			{
				specialUnit = "Eg_Sie_Trebuchet";
				specialCount = 2;
			}
			else
			{
				specialUnit = "Gr_Inf_Phalanx_C";
				specialCount = 3;
			}
			break;
		case 7:
			if (m_IsSiege)
			{
				specialUnit = "Gr_Shp_CatTrireme";
				specialCount = 1;
				specialOrigin = "Player4";
			}
			else
			{
				specialUnit = "Gr_Inf_Pezhetairoi_C";
				specialCount = 3;
			}
			break;
		case 8:
			if (!m_IsSiege)
			{
				specialUnit = "Gr_Inf_Somatophylaz_C";
				specialCount = 3;
			}
			else
			{
				specialUnit = "Eg_Shp_CatTrireme";
				specialCount = 1;
				specialOrigin = "Player4";
			}
			break;
		case 9:
			if (m_IsSiege)
			{
				specialUnit = "Gr_Sie_Helepolis_C";
				specialCount = 1;
			}
			else
			{
				specialUnit = "Gr_Cav_Hetairoi_C";
				specialCount = 2;
			}
			break;
		case 10:
			if (m_IsSiege)
			{
				specialUnit = "Gr_Sie_Ballista";
				specialCount = 2;
			}
			else
			{
				specialUnit = "Gr_Shp_CatTrireme";
				specialCount = 1;
				specialOrigin = "Player4";
			}
			break;
		case 11:
			if (m_IsSiege)
			{
				specialUnit = "Eg_Sie_Trebuchet";
				specialCount = 2;
			}
			else
			{
				specialUnit = "Eg_Shp_CatTrireme";
				specialCount = 1;
				specialOrigin = "Player4";
			}
			break;
		}
		// Both infantry groups share one count, one Greek unit and one Egyptian unit per case.
		switch (RandomMap.RandInt(1, 6))
		{
		case 1:
			greekInfantryUnit = "Gr_Inf_Spearman";
			egyptianInfantryUnit = "Eg_Inf_Spearman";
			infantryCount = bMoreInfantry ? 12 : 8;
			break;
		case 2:
			greekInfantryUnit = "Gr_Inf_Hypaspist";
			egyptianInfantryUnit = "Eg_Inf_Axeman";
			infantryCount = bMoreInfantry ? 9 : 6;
			break;
		case 3:
			greekInfantryUnit = "Gr_Inf_Hoplite";
			egyptianInfantryUnit = "Eg_Arc_Slinger";
			infantryCount = bMoreInfantry ? 6 : 4;
			break;
		case 4:
			greekInfantryUnit = "Gr_Arc_Toxotai";
			egyptianInfantryUnit = "Eg_Inf_Axeman";
			infantryCount = bMoreInfantry ? 9 : 6;
			break;
		case 5:
			greekInfantryUnit = "Gr_Arc_Peltast";
			egyptianInfantryUnit = "Eg_Cav_CamelRider";
			infantryCount = bMoreInfantry ? 6 : 4;
			break;
		case 6:
			greekInfantryUnit = "Gr_Cav_Sarissophoroi";
			egyptianInfantryUnit = "Eg_Arc_ChariotArcher";
			infantryCount = bMoreInfantry ? 6 : 4;
			break;
		}
		UnitDataSet greekInfantryData = new UnitDataSet(greekInfantryUnit, infantryCount);
		UnitDataSet egyptianInfantryData = new UnitDataSet(egyptianInfantryUnit, infantryCount);
		UnitDataSet specialData = new UnitDataSet(specialUnit, specialCount);
		UnitDataSet priestData = new UnitDataSet(priestUnit, priestCount);
		// A roll outside a switch's cases would leave a null unit with count 0, which
		// GiveStartingUnits skips.
		GiveStartingUnits("Group1", m_HumanPlayerID, greekInfantryData, infantryOrigin, 3f);
		GiveStartingUnits("Group2", m_HumanPlayerID, egyptianInfantryData, infantryOrigin, 3f);
		GiveStartingUnits("Group3", m_HumanPlayerID, specialData, specialOrigin, 3f);
		GiveStartingUnits("Group4", m_HumanPlayerID, priestData, priestOrigin, 3f);
	}

	/// <summary>
	/// Places Data.UnitCount units of Data.UnitType for a player in the named area, passing nRadius
	/// to AddItem. It does nothing when the area is not found or the count is 0 or less.
	/// </summary>
	public void GiveStartingUnits(string GroupName, int nPlayerID, UnitDataSet Data, string strAreaName, float nRadius)
	{
		Area area = RandomMap.FindArea(strAreaName);
		if (area != null)
		{
			if (Data.UnitCount > 0)
			{
				ObjectDef objectDef = new ObjectDef(GroupName);
				objectDef.AddItem(Data.UnitType, 1, nRadius);
				objectDef.PlaceInArea(nPlayerID, area, Data.UnitCount);
			}
		}
	}

	/// <summary>
	/// Builds trigger-string area lists, applies the siege or non-siege setup, spawns two waves of
	/// spearmen and lowers their melee damage.
	/// </summary>
	private void SetupEnemy()
	{
		List<string> areasDE = new List<string>();
		areasDE.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_E"));
		areasDE.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_D"));
		List<string> areasABC = new List<string>();
		areasABC.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_A"));
		areasABC.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_B"));
		areasABC.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_C"));
		List<string> areasA = new List<string>();
		areasA.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_A"));
		// On a siege map the enemy gets TechArmorWall1 through a trigger with no delay. Otherwise
		// the quest var DESTROY_TOWERS is set to 1.
		if (m_IsSiege)
		{
			List<string> techs = new List<string>
			{
				"TechArmorWall1"
			};
			UtilsCT_SetTechActive(techs, m_EnemyPlayerID, "ENEMY_SET_TECH", 0f);
		}
		else
		{
			CreateTrigger("SET_VAR_SIEGEMAP", true, true, false, 4, false, false);
			TriggerEffect_QuestVarSet("DESTROY_TOWERS", 1);
		}
		// The first wave starts at 0 s from area A only. The second starts at 170 s with different
		// numbers and draws from areas A to C; both use areas D and E as the second list.
		UtilsWA_SpawnWave(0f, m_EnemyPlayerID, "Eg_Inf_Spearman", 10, 2, 0f, areasA, areasDE);
		UtilsWA_SpawnWave(170f, m_EnemyPlayerID, "Eg_Inf_Spearman", 10, 5, 10f, areasABC, areasDE);
		UtilsCT_ModifyUnitMeleeDPS(m_EnemyPlayerID, "Eg_Inf_Spearman", -0.1f, -0.1f, -0.1f, -0.1f);
	}

	/// <summary>
	/// Changes ally building costs and residence health through the m_Ally names, which follow the
	/// Greek or Egyptian choice made by PreInitSetup. The start building takes 1000 in three of its
	/// four cost values and the other buildings 300, each with 0 in the third value.
	/// </summary>
	private void SetupAlly()
	{
		UtilsCT_ModifyUnitCosts(m_AllyPlayerID, m_AllyStartBldg, 1000f, 1000f, 0f, 1000f);
		UtilsCT_ModifyUnitCosts(m_AllyPlayerID, m_AllyPort, 300f, 300f, 0f, 300f);
		UtilsCT_ModifyUnitCosts(m_AllyPlayerID, m_AllyEmbassy, 300f, 300f, 0f, 300f);
		UtilsCT_ModifyUnitCosts(m_AllyPlayerID, m_AllyResidence, 300f, 300f, 0f, 300f);
		UtilsCT_ModifyUnitCosts(m_AllyPlayerID, m_AllyWarehouse, 300f, 300f, 0f, 300f);
		UtilsCT_ModifyUnitCosts(m_AllyPlayerID, m_AllyCraftStore, 300f, 300f, 0f, 300f);
		UtilsCT_ModifyUnitHealth(m_AllyPlayerID, m_AllyResidence, 1000f, 0f);
	}
}
