/*
 * Reads the Missions category but keeps only what the save file needs: the mission name as ID, and
 * the unlocked and bonus flags. Star flags are not read and start false. SaveSystem.Setup and
 * SaveSystemSettings build the default save file's mission list from this.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class MissionProgressDataItemRepository : Repository
{
    public const string Category = "Missions";
    public const string Mission_Name = "MissionName";
    public const string Mission_IsUnlocked = "IsUnlocked";
    public const string Mission_Stars_Unlocked = "StarsUnlocked";
    public const string Mission_Is_Bonus = "IsBonus";

    private List<MissionProgressData> _missions;

    #region Monobehaviours

    public MissionProgressDataItemRepository() : base(Category)
    {
        _missions = new List<MissionProgressData>();
        // Must come after the list is created, because each polled item is appended to _missions.
        PollCategoryList();
    }

    #endregion

    #region Category Polling

    protected override void GetItemFromCategory(JToken token)
    {
        var data = new MissionProgressData();

        var isBonusMission = GetAsString(token, Type_Booleans, Mission_Is_Bonus, Value);
        var isUnlocked = GetAsString(token, Type_Booleans, Mission_IsUnlocked, Value);
        var missionName = GetAsString(token, Type_Strings, Mission_Name, Value);

        // The name is the ID that SaveSystem.GetMissionByID and UnlockNextMission compare against.
        // GetMissionByID stops at the first match, so a later mission with a duplicate name cannot
        // be reached by ID.
        data.ID = missionName;
        bool.TryParse(isUnlocked, out data.IsUnlocked);
        bool.TryParse(isBonusMission, out data.IsBonus);

        _missions.Add(data);
    }

    #endregion

    #region Retrieving Data

    public MissionProgressData GetDataByIndex(int index)
    {
        // No bounds check, so an index outside the list throws ArgumentOutOfRangeException.
        return _missions[index];
    }

    public MissionProgressData[] GetAllMissions()
    {
        return _missions.ToArray();
    }

    #endregion
}
