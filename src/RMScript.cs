/*
 * Builds map content from a table of external object entries and creates one area per eligible
 * player. PlaceExternalObjects walks every entry, resolves its area by name, and places either a
 * single-prototype ObjectDef or a Grouping there, applying any per-area constraints and
 * center-placement flags looked up in mQuestTargetConstraints and mQuestTargetPlaceAtCenter.
 * CreatePlayerAreas produces areas named Player1, Player2 and so on, and passes each of those
 * names to SetQuestTargetPlaceAtCenter. An entry is skipped when FindArea returns null for its
 * area name, so any area it names must be built before PlaceExternalObjects runs.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    private bool isMapSkirmish;
    private bool isTerrainPickerInitalized;
    private TerrainData selectedData;
    private string region;
    private string questMapSize;
    private int m_NextNuggetIndex;
    private bool areNuggetsLegendary;
    private bool m_TODStarted;
    /// <summary>
    /// Static, so this and the other static tables are shared by every RMScript instance.
    /// </summary>
    private static Dictionary<string, int> dTechList;
    private int m_TechStatusInactive;
    private static string[] m_CivPrefixArray;
    private static string[] m_CivNameArray;
    private static Dictionary<string, int> m_COMMON_UNITS;
    private static Dictionary<string, int>[] m_CUSTOM_UNITS;
    private static List<FactoryTechInfo>[] m_MILITARY_FACTORIES;
    private static List<UnitTechInfo>[] m_MILITARY_UNITS;
    private static string[,] m_SKIRMISH_GUARD_UNITS;
    private static string[] m_SKIRMISH_HIGH_RESOURCES_UNIT;
    private static string[] m_CONVERTING_PRIEST_UNITS;
    private static string[] m_CUSTOM_SURVIVAL_UNIT;
    private static string[] m_CUSTOM_SIEGE_BUILDING;
    private static string[] m_CUSTOM_SIEGE_UNIT;
    private static List<Dictionary<string, int>> m_NODE_CAPTURE_UNITS;
    private static string[] m_WALL_UNITS;
    private static List<MiscTechInfo>[] m_MISC_TECH;
    private static Dictionary<string, List<int>> dAdvisorList;
    private static List<MilestoneTechInfo>[] m_MILESTONE_TECH;
    private bool _gtInitComplete;
    private bool _gtPreInitComplete;
    private bool m_MaxTroopCountSet;
    private bool m_AttackManagementSet;
    private bool m_IsSiege;
    private bool m_IsGreekMap;
    private bool m_IsGreekEnemy;
    private string m_ScenarioFile;

    private ExternalObjectSet PlaceExternalObjects(Class questTargetClass, float clusterDistance)
    {
        // Both dictionaries are created before the loop, so the caller gets empty, non-null
        // collections even when no entry is placed.
        ExternalObjectSet result = default(ExternalObjectSet);
        result.ObjectList = new Dictionary<string, ObjectDef>();
        result.GroupingList = new Dictionary<string, Grouping>();

        for (int i = 0; i < cNumberExternalObjects; i++)
        {
            // An entry is skipped when its area is not found, its team is negative, or its data
            // string is empty.
            string areaName = RandomMap.ExternObjGetArea(i);
            Area area = RandomMap.FindArea(areaName);
            if (area == null)
                continue;

            int team = RandomMap.ExternObjGetTeam(i);
            if (team < 0)
                continue;

            string data = RandomMap.ExternObjGetData(i);
            if (data == "")
                continue;

            List<Constraint> constraints = null;
            // TryGetValue leaves constraints null when the area has no entry, which is why both
            // placement branches check for null.
            mQuestTargetConstraints.TryGetValue(areaName, out constraints);

            // The entry's own force-to-center flag wins; the per-area flag is consulted only when
            // that flag is false, so the result is the OR of the two.
            bool placeAtCenter = RandomMap.ExternObjGetForceToCenter(i);
            if (!placeAtCenter)
            {
                mQuestTargetPlaceAtCenter.TryGetValue(areaName, out placeAtCenter);
            }

            string type = RandomMap.ExternObjGetType(i);
            string name = RandomMap.ExternObjGetName(i);

            if (type == "proto")
            {
                ObjectDef objectDef = new ObjectDef(name);
                // Dictionary.Add throws on a repeated name; the definition is recorded even when
                // count is zero or AddItem fails, so it can appear in ObjectList without being
                // placed.
                result.ObjectList.Add(name, objectDef);
                int count = RandomMap.ExternObjGetCount(i);
                // A count of zero or less registers the object but places nothing.
                if (count > 0)
                {
                    if (RandomMap.ExternObjGetUseQuestTargetIndicator(i))
                    {
                        objectDef.SetQuestTargetIndicator("Effects\\GamePlay\\Highlight\\Highlight.xml");
                    }
                    // All later setup and placement happen only when AddItem returns true.
                    if (objectDef.AddItem(data, 1, clusterDistance))
                    {
                        if (questTargetClass != null)
                        {
                            objectDef.AddToClass(questTargetClass);
                        }
                        if (constraints != null)
                        {
                            foreach (Constraint constraint in constraints)
                            {
                                objectDef.AddConstraint(constraint);
                            }
                        }
                        // Center placement uses the area's location; otherwise instances are
                        // spread inside the area.
                        if (placeAtCenter)
                        {
                            objectDef.PlaceAtAreaLoc(team, area, count);
                        }
                        else
                        {
                            objectDef.PlaceInArea(team, area, count);
                        }
                    }
                }
            }
            else if (type == "group")
            {
                // Groups are kept in their own dictionary, so a proto and a group may share a name
                // without a clash.
                Grouping grouping = new Grouping(name, data);
                grouping.SetGroupingPlaceOffMapOK(true);
                result.GroupingList.Add(name, grouping);
                int count = RandomMap.ExternObjGetCount(i);
                if (count > 0)
                {
                    if (questTargetClass != null)
                    {
                        grouping.AddToClass(questTargetClass);
                    }
                    // Rotation settings, class and constraints are applied only when something
                    // will be placed.
                    GroupingRotationType rotationType = RandomMap.ExternObjGetGroupingRotationType(i);
                    grouping.SetRotationType(rotationType);
                    bool rotateUnitOrientations = RandomMap.ExternObjGetGroupingRotateUnitOrientations(i);
                    grouping.SetRotateUnitOrientations(rotateUnitOrientations);
                    if (constraints != null)
                    {
                        foreach (Constraint constraint in constraints)
                        {
                            grouping.AddConstraint(constraint);
                        }
                    }
                    if (placeAtCenter)
                    {
                        grouping.PlaceAtAreaLoc(team, area, count);
                    }
                    else
                    {
                        grouping.PlaceInArea(team, area, count);
                    }
                }
            }
        }
        return result;
    }

    private void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug, bool ignoreAI)
    {
        int areaIndex = 1;
        // The tile count is converted to a fraction once and reused for every player's area.
        float size = RandomMap.AreaTilesToFraction(tiles);
        // Index 0 is never given an area; spectators are always skipped, and non-human players
        // only when ignoreAI is true.
        for (int player = 1; player < cNumberPlayers; player++)
        {
            if (ignoreAI && !RandomMap.IsPlayerHuman(player))
                continue;
            if (RandomMap.IsPlayerSpectator(player))
                continue;

            // areaIndex counts only areas actually built, so names stay contiguous: with ignoreAI,
            // human players 1 and 3 and an AI player 2 get Player1 and Player2.
            Area area = new Area("Player" + areaIndex);
            area.SetAsPlayersArea(player);
            area.SetSize(size, size);
            area.AddToClass(playerAreaClass);
            // Full coherence and exactly one blob give each player a single compact area.
            area.SetCoherence(1f);
            if (debug)
            {
                // In debug mode the area is painted so its extent is visible.
                area.SetTerrainType("greek\\citytile01_df");
            }
            area.SetMinBlobs(1);
            area.SetMaxBlobs(1);
            area.SetToPlayerLoc(player);
            area.SetWarnFailure(false);
            area.SetQuest(true);
            area.Build();
            // The name registered here matches the name given to the Area above.
            SetQuestTargetPlaceAtCenter("Player" + areaIndex, true);
            areaIndex++;
        }
    }

    /// <summary>
    /// Defaults to skipping non-human players.
    /// </summary>
    private void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug)
    {
        CreatePlayerAreas(playerAreaClass, tiles, debug, true);
    }

    /// <summary>
    /// Defaults to no debug painting and skipping non-human players.
    /// </summary>
    private void CreatePlayerAreas(Class playerAreaClass, int tiles)
    {
        CreatePlayerAreas(playerAreaClass, tiles, false);
    }
}
