/*
 * Loads the Missions category into display data: names, objective texts, icon sprites loaded from
 * Resources paths, and unlock and bonus flags. Bonus missions also produce a BonusData record with
 * their three star thresholds, kept in a separate list in catalogue order. All loading happens
 * once in the constructor. The getters then read the in-memory lists, and the bonus lookups fall
 * back to a default record instead of failing.
 */
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.ItemEditor;
using Newtonsoft.Json.Linq;
using System.Linq;

public class MissionItemRepository : Repository
{
    public const string Category = "Missions";
    public const string Mission_Name = "MissionName";
    public const string Mission_Description = "MissionDescription";
    public const string Mission_Objective_1 = "Objective1";
    public const string Mission_Objective_2 = "Objective2";
    public const string Mission_Objective_3 = "Objective3";
    public const string Mission_IsBonus = "IsBonus";
    public const string Icon_Mission = "MissionIcon";
    public const string Icon_Vehicle = "VehicleIcon";

    public const string StarOneCondition = "StarOneCondition";
    public const string StarTwoCondition = "StarTwoCondition";
    public const string StarThreeCondition = "StarThreeCondition";

    /// <summary>
    /// One entry per item in the Missions category, in catalogue order.
    /// </summary>
    private List<MissionData> _missionData;
    /// <summary>
    /// Holds only bonus missions, so its indexes do not line up with _missionData.
    /// </summary>
    private List<BonusData> _bonusDatas;

    #region Monobehaviours

    public MissionItemRepository() : base(Category)
    {
        _missionData = new List<MissionData>();
        _bonusDatas = new List<BonusData>();
        PollCategoryList();
    }

    #endregion

    #region Category Polling

    protected override void GetItemFromCategory(JToken token)
    {
        var data = new MissionData();
        var name = GetAsString(token, Type_Strings, Mission_Name, Value);
        var description = GetAsString(token, Type_Strings, Mission_Description, Value);
        var objective1 = GetAsString(token, Type_Strings, Mission_Objective_1, Value);
        var objective2 = GetAsString(token, Type_Strings, Mission_Objective_2, Value);
        var objective3 = GetAsString(token, Type_Strings, Mission_Objective_3, Value);
        var iconMissionPath = GetAsString(token, Type_Textures, Icon_Mission, Path);
        var iconVehiclePath = GetAsString(token, Type_Textures, Icon_Vehicle, Path);
        var isBonus = GetAsString(token, Type_Booleans, Mission_IsBonus, Value);
        var isUnlocked = GetAsString(token, Type_Booleans, "IsUnlocked", Value);

        // stars
        var star1condition = GetAsString(token, Type_Numbers, StarOneCondition, Value);
        // The thresholds are read for every mission, but only bonus missions parse and keep them.
        var star2condition = GetAsString(token, Type_Numbers, StarTwoCondition, Value);
        var star3condition = GetAsString(token, Type_Numbers, StarThreeCondition, Value);

        data.MissionDescription = description;
        data.MissionName = name;
        data.FirstObjectiveDescription = objective1;
        data.SecondObjectiveDescription = objective2;
        data.ThirdObjectiveDescription = objective3;
        // Resources.Load returns null when no sprite exists at the path, leaving the icon empty.
        data.MissionIcon = Resources.Load<Sprite>(iconMissionPath);
        data.VehicleIcon = Resources.Load<Sprite>(iconVehiclePath);
        bool.TryParse(isBonus, out data.IsBonus);
        bool.TryParse(isUnlocked, out data.IsUnlocked);

        // bonus missions have specific conditions for obtaining stars
        if (data.IsBonus == true)
        {
            var bonusData = new BonusData();
            bonusData.Name = name;
            // An unparseable or missing threshold leaves 0 in the field, not the -1 default.
            int.TryParse(star1condition, out bonusData.Star1);
            int.TryParse(star2condition, out bonusData.Star2);
            int.TryParse(star3condition, out bonusData.Star3);
            _bonusDatas.Add(bonusData);
        }

        // Every mission is added, bonus or not.
        _missionData.Add(data);
    }

    #endregion

    #region Retrieving Data

    public MissionData GetLastMission()
    {
        // Last throws InvalidOperationException when the category had no items.
        return _missionData.Last();
    }

    public MissionData GetDataByIndex(int index)
    {
        // No clamping is done, so an index outside the list throws ArgumentOutOfRangeException.
        return _missionData[index];
    }

    public MissionData[] GetAll()
    {
        // ToArray gives a fresh array, so callers cannot add or remove repository entries.
        return _missionData.ToArray();
    }

    public BonusData[] GetAllBonusDatas()
    {
        return _bonusDatas.ToArray();
    }

    /// <summary>
    /// Scans every bonus entry without stopping, so when names repeat, the last match wins. No
    /// match returns a new record named DEFAULT_BONUS_DATA with all thresholds at -1.
    /// </summary>
    public BonusData GetBonusDataByName(string name)
    {
        BonusData data = null;
        foreach (var item in _bonusDatas)
        {
            if(item.Name == name)
            {
                data = item; 
            }
        }

        if (data == null)
            data = new BonusData(BonusData.DefaultBonusName);

        return data;
    }

    public BonusData GetBonusDataByIndex(int index)
    {
        BonusData data = null;
        // An out-of-range index skips the lookup and falls through to the default record rather
        // than throwing.
        if(index >= 0 && index < _bonusDatas.Count)
        {
            data = _bonusDatas[index];
        }

        if (data == null)
            data = new BonusData(BonusData.DefaultBonusName);

        return data;
    }

    #endregion

    #region Custom Types 

    /// <summary>
    /// Star thresholds of a bonus mission. A record with -1 in every field and the default name is
    /// what the lookups return when nothing matches.
    /// </summary>
    public class BonusData
    {
        public const int DefaultValue = -1;
        public const string DefaultBonusName = "DEFAULT_BONUS_DATA";

        public string Name;
        public int Star1;
        public int Star2;
        public int Star3;

        /// <summary>
        /// Used while polling, so fields start at null and 0 until the parsed values are assigned.
        /// </summary>
        public BonusData()
        {

        }

        public BonusData(string name) : this(name, DefaultValue, DefaultValue, DefaultValue)
        {

        }

        public BonusData(string name, int star1, int star2, int star3)
        {
            Name = name;
            Star1 = star1;
            Star2 = star2;
            Star3 = star3;
        }
    }

    #endregion
}
