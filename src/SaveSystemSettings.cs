/*
 * ScriptableObject asset, found in Resources by GetInstance, that builds a default save file from
 * the mission and skin repositories. The built file is kept in the serialized _saveFile field. Its
 * context-menu actions exercise SaveSystem from the editor: loading, saving and logging the
 * current file.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SaveSystemSettings", menuName = "WelbeVel/SaveSystem/Settings")]
public class SaveSystemSettings : ScriptableObject
{
    public const string PATH = "SaveSystemSettings";

    [SerializeField]
    PlayerProgressData _saveFile;

    /// <summary>
    /// creates a default savefile
    /// </summary>
    /// <returns>default savefile</returns>
    public PlayerProgressData GetDefaultSaveFile()
    {
        // Unlike SaveSystem.Setup, no barrier repository is read here, so BarriersData stays null
        // in this file.
        var missionRepository = new MissionProgressDataItemRepository();
        var missions = missionRepository.GetAllMissions();
        var skinsRepository = new SkinProgressDataItemRepository();
        var skins = skinsRepository.GetAll();

        // Each call re-reads the catalogue and replaces whatever the asset held.
        _saveFile = new PlayerProgressData();
        _saveFile.MissionProgressDatas = missions;
        _saveFile.SkinProgressData = skins;

        return _saveFile;
    }

    public static SaveSystemSettings GetInstance()
    {
        // Returns null when no asset named SaveSystemSettings exists in a Resources folder.
        return Resources.Load<SaveSystemSettings>(PATH);
    }

    #region Testing

    [ContextMenu("TEST - Load")]
    void Load()
    {
        // Init already loads or sets up on its first call. The extra Load re-reads PlayerPrefs and
        // replaces the in-memory file when a saved string exists.
        SaveSystem.Init();
        SaveSystem.Load();
    }

    [ContextMenu("TEST - Save")]
    void Save()
    {
        // Init makes sure a file exists before it is serialized.
        SaveSystem.Init();
        SaveSystem.Save();
    }

    [ContextMenu("TEST - CheckSaveFile")]
    void CheckSaveFile()
    {
        // Throws unless SaveSystem has been initialised in this session.
        var saveFile = SaveSystem.GetSaveFile();

        // A null array here throws when its Length is read.
        Debug.Log("Missions Count : " + saveFile.MissionProgressDatas.Length);
        Debug.Log("Skins Count : " + saveFile.SkinProgressData.Length);

        Debug.Log("Get Missions\n---------------------------------");
        foreach (var item in saveFile.MissionProgressDatas)
        {
            Debug.Log("ID: " + item.ID);
            Debug.Log("IsUnlocked: " + item.IsUnlocked);
        }

        Debug.Log("Get Skins\n---------------------------------");
        foreach (var item in saveFile.SkinProgressData)
        {
            Debug.Log("ID: " + item.ID);
            Debug.Log("IsOwned: " + item.IsOwned);
            Debug.Log("IsUsed: " + item.IsUsed);
        }

        Debug.Log("Get Misc\n---------------------------------");

        Debug.Log("Stars: " + saveFile.TotalStars);

    }

    #endregion
}
