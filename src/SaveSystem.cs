using System;
using UnityEngine;

/// <summary>
/// Static owner of the single in-memory save, persisted as JSON under one PlayerPrefs key. Every
/// getter and mutator requires Init first.
/// </summary>
public static class SaveSystem
{
    /// <summary>
    /// Bit flags for UnlockStar, so they must stay distinct powers of two. For example, 5 means
    /// first plus third star.
    /// </summary>
    public const int FirstStar = 1;
    public const int SecondStar = 2;
    public const int ThirdStar = 4;

    const string PLAYER_PREFS_KEY = "SaveFileKey";

    static PlayerProgressData _saveFile;
    static bool _isInstantiated;

    /// <summary>
    /// removes all saved data from playerprefs and memory, so the next Init starts from the catalogue
    /// </summary>
    public static void Clear()
    {
        PlayerPrefs.DeleteKey(PLAYER_PREFS_KEY);
        _saveFile = null;
        _isInstantiated = false;
    }

    /// <summary>
    /// loads the saved information, if the file doesn't exist it'll instantiate the file for you
    /// </summary>
    public static void Init()
    {
        if (_isInstantiated)
            return;

        if (!Load())
            Setup();

        _isInstantiated = true;
    }

    /// <summary>
    /// loads file from playerprefs
    /// </summary>
    /// <returns>false if failed</returns>
    public static bool Load()
    {
        if (!PlayerPrefs.HasKey(PLAYER_PREFS_KEY))
            return false;

        var rawFile = PlayerPrefs.GetString(PLAYER_PREFS_KEY);
        if (rawFile == null)
            return false;

        var file = JsonUtility.FromJson<PlayerProgressData>(rawFile);

        if (file == null)
            return false;

        _saveFile = file;
        return true;
    }

    /// <summary>
    /// saves file to playerprefs
    /// </summary>
    /// <returns>false if failed</returns>
    public static bool Save()
    {        
        var json = JsonUtility.ToJson(_saveFile);
        if (json == null)
            return false;

        PlayerPrefs.SetString(PLAYER_PREFS_KEY, json);
        PlayerPrefs.Save();      
        return true;
    }

    /// <summary>
    /// Instantiates a default savefile from the repositories
    /// </summary>
    public static void Setup()
    {
        var missionRepository = new MissionProgressDataItemRepository();
        var missions = missionRepository.GetAllMissions();
        var skinsRepository = new SkinProgressDataItemRepository();
        var skins = skinsRepository.GetAll();
        var barrierReposistory = new BarrierItemRepository();
        var barriers = barrierReposistory.GetAllBarriers();

        _saveFile = new PlayerProgressData();
        _saveFile.MissionProgressDatas = missions;
        _saveFile.SkinProgressData = skins;
        _saveFile.BarriersData = barriers;
    }

    #region Grab Whole Array Of SaveFile

    /// <summary>
    /// gets the savefile that is saved in the device
    /// </summary>
    /// <returns>containing all progress data</returns>
    public static PlayerProgressData GetSaveFile()
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        return _saveFile;
    }

    /// <summary>
    /// gets all saved mission data
    /// </summary>
    /// <returns>containing mission states</returns>
    public static MissionProgressData[] GetAllMissions()
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        return _saveFile.MissionProgressDatas;
    }

    /// <summary>
    /// gets all saved skin data
    /// </summary>
    /// <returns>containing skin states</returns>
    public static SkinProgressData[] GetAllSkins()
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        return _saveFile.SkinProgressData;
    }

    public static int GetTotalStars()
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        return _saveFile.TotalStars;
    }

    /// <summary>
    /// The value is not checked, so SubtractStars can take the total below zero.
    /// </summary>
    public static void AddStars(int amount)
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        _saveFile.TotalStars += amount;
        Save();
    }

    public static void SubtractStars(int amount)
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        _saveFile.TotalStars -= amount;
        Save();
    }

    #endregion

    #region Unlocking Mission/ Skin / Barrier

    /// <summary>
    /// star is a bitmask of FirstStar, SecondStar and ThirdStar. Each star counts once, since an
    /// already unlocked star is skipped. Bonus mission stars are recorded but never add to
    /// TotalStars. Passing 7 to a fresh normal mission adds 3 and saves up to four times.
    /// </summary>
    public static void UnlockStar(string id, int star)
    {
        var mission = GetMissionByID(id);
        // GetMissionByID throws rather than returning null, so this check never takes the other
        // branch.
        if (mission != null)
        {
            if (mission.FirstStarUnlocked == false && (star & FirstStar) == FirstStar)
            {
                mission.FirstStarUnlocked = true;
                if (!mission.IsBonus)
                    AddStars(1);
            }
            if (mission.SecondStarUnlocked == false && (star & SecondStar) == SecondStar)
            {
                mission.SecondStarUnlocked = true;
                if (!mission.IsBonus)
                    AddStars(1);
            }
            if (mission.ThirdStarUnlocked == false && (star & ThirdStar) == ThirdStar)
            {
                mission.ThirdStarUnlocked = true;
                if (!mission.IsBonus)
                    AddStars(1);
            }
        }
        Save();
    }

    #region Missions

    /// <summary>
    /// gets mission progress data by it's ID
    /// </summary>
    /// <param name="id">id of mission you're attempting to grab</param>
    /// <returns>mission progress data, containing mission states</returns>
    public static MissionProgressData GetMissionByID(string id)
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        var missions = _saveFile.MissionProgressDatas;

        if (missions == null)
            throw new NullReferenceException("missions in the savefile is empty");

        if (id == null)
            throw new ArgumentNullException("id");

        MissionProgressData mission = null;

        foreach (var item in missions)
        {
            if (item.ID == id)
            {
                mission = item;
                break;
            }
        }

        if (mission == null)
            throw new NullReferenceException("could not find a mission with the id " + id);

        return mission;
    }

    /// <summary>
    /// gets mission data by it's index
    /// </summary>
    /// <param name="index">zero index based integer</param>
    /// <returns>mission progress data, containing mission states</returns>
    public static MissionProgressData GetMissionByIndex(int index)
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        var missions = _saveFile.MissionProgressDatas;

        if (missions == null)
            throw new NullReferenceException("missions in the savefile is empty");

        if (index < 0 || index > missions.Length - 1)
            throw new IndexOutOfRangeException("index");

        return missions[index];
    }

    #endregion

    #region Skins

    /// <summary>
    /// gets skin progress data by it's ID
    /// </summary>
    /// <param name="id">id of skin you're attempting to grab</param>
    /// <returns>skin progress data, containing skin states</returns>
    public static SkinProgressData GetSkinByID(string id)
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        var skins = _saveFile.SkinProgressData;

        if (skins == null)
            throw new NullReferenceException("skins in the savefile is empty");

        if (id == null)
            throw new ArgumentNullException("id");

        SkinProgressData skin = null;

        foreach (var item in skins)
        {
            if (item.ID == id)
            {
                skin = item;
                break;
            }
        }

        if (skin == null)
            throw new NullReferenceException("could not find a skin with the id " + id);

        return skin;
    }
    
    /// <summary>
    /// gets skin data by it's index
    /// </summary>
    /// <param name="index">zero index based integer</param>
    /// <returns>skin progress data, containing skin states</returns>
    public static SkinProgressData GetSkinByIndex(int index)
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        var skins = _saveFile.SkinProgressData;

        if (skins == null)
            throw new NullReferenceException("skins in the savefile is empty");

        if (index < 0 || index > skins.Length - 1)
            throw new IndexOutOfRangeException("index");

        return skins[index];
    }

    /// <summary>
    /// unlocks the entire skin pack
    /// </summary>
    /// <param name="packName">id of the skin pack</param>
    public static void UnlockSkinPackByID(string packName)
    {
        var skin = GetSkinByID(packName);
        skin.IsOwned = true;
        Save();
    }

    /// <summary>
    /// unlocks the entire skin pack
    /// </summary>
    /// <param name="index">index of the skin pack</param>
    public static void UnlockSkinPackByIndex(int index)
    {
        var skin = GetSkinByIndex(index);
        skin.IsOwned = true;
        Save();
}

    /// <summary>
    /// unlocks skin by the pack's ID, use this method when you want to unlock just one vehicle
    /// </summary>
    /// <param name="packName"></param>
    /// <param name="vehicleName"></param>
    public static void UnlockSkinByID(string packName, string vehicleName)
    {
        var skin = GetSkinByID(packName);
        var oldVehicleIDs = skin.VehicleIDs;
        var vehicleIDs = new string[oldVehicleIDs == null ? 1 : oldVehicleIDs.Length + 1];
        vehicleIDs[0] = vehicleName;
        if(oldVehicleIDs != null)
            oldVehicleIDs.CopyTo(vehicleIDs, 1);

        skin.VehicleIDs = vehicleIDs;
        Save();
    }

    /// <summary>
    /// unlocks skin by the pack's index, use this method when you want to unlock just one vehicle
    /// </summary>
    /// <param name="index"></param>
    /// <param name="vehicleName"></param>
    public static void UnlockSkinByIndex(int index, string vehicleName)
    {
        var skin = GetSkinByIndex(index);
        var oldVehicleIDs = skin.VehicleIDs;
        var vehicleIDs = new string[oldVehicleIDs == null ? 1 : oldVehicleIDs.Length + 1];
        vehicleIDs[0] = vehicleName;
        if (oldVehicleIDs != null)
            oldVehicleIDs.CopyTo(vehicleIDs, 1);

        skin.VehicleIDs = vehicleIDs;
        Save();
    }

    #endregion

    #region barrier

    /// <summary>
    /// gets barrier data by it's index
    /// </summary>
    /// <param name="index">zero index based integer</param>
    /// <returns>barrier data, containing barrier states</returns>
    public static BarrierData GetBarrierByIndex(int index)
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        var barriers = _saveFile.BarriersData;

        if (barriers == null)
            throw new NullReferenceException("barriers in the savefile is empty");

        if (index < 0 || index > barriers.Length - 1)
            throw new IndexOutOfRangeException("index");

        return barriers[index];
    }

    /// <summary>
    /// IDs come from the catalogue and default to 0 when unparsable, so the first barrier with a
    /// matching ID wins.
    /// </summary>
    public static BarrierData GetBarrierByID(int id)
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        var barriers = _saveFile.BarriersData;

        if (barriers == null)
            throw new NullReferenceException("barriers in the savefile is empty");

        BarrierData barrier = null;

        foreach (var item in barriers)
        {
            if (item.ID == id)
            {
                barrier = item;
                break;
            }
        }

        if (barrier == null)
            throw new NullReferenceException("could not find a barrier with the id " + id);

        return barrier;
    }

    public static void UnlockBarrierByIndex(int index)
    {
        var barrier = GetBarrierByIndex(index);
        barrier.IsUnlocked = true;
        Save();
    }

    public static void UnlockBarrierByID(int id)
    {
        var barrier = GetBarrierByID(id);
        barrier.IsUnlocked = true;
        Save();
    }

    #endregion

    /// <summary>
    /// Unlocks the first still-locked mission whose predecessor has currentID, then stops. A locked
    /// mission at index 0 counts as its own predecessor. When currentID belongs to the last
    /// mission, nothing changes.
    /// </summary>
    public static void UnlockNextMission(string currentID)
    {
        if (_saveFile == null)
            throw new NullReferenceException("the saveFile is null, did you forgot to call Init first or is the data in the SaveFileSettings empty");

        var missions = _saveFile.MissionProgressDatas;

        if (missions == null)
            throw new NullReferenceException("missions");

        for (int i = 0; i < missions.Length; i++)
        {
            var item = missions[i];
            if (item != null && item.IsUnlocked == false)
            {
                var previousIndex = i <= 0 ? 0 : i - 1;
                var previousItem = missions[previousIndex];
                // Only the first matching mission is unlocked, even if later locked missions also
                // follow currentID.
                if (previousItem.ID == currentID)
                {
                    item.IsUnlocked = true;
                    break;
                }
            }
        }

        Save();
    }

    /// <summary>
    /// A null barrier counts as locked.
    /// </summary>
    public static bool CheckIfBarrierIsUnlocked(BarrierData barrier)
    {
        return barrier != null ? barrier.IsUnlocked : false;
    }

    #endregion
}
