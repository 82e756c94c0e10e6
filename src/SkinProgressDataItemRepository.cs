/*
 * Reads the Skins category into SkinProgressData entries. The skin name becomes the ID, and the
 * owned, used and complete-pack flags come from boolean properties. VehicleIDs is left null;
 * SaveSystem's per-vehicle unlock methods create it on first use. The resulting array becomes the
 * skin list of the default save file.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
public class SkinProgressDataItemRepository : Repository
{
    public const string Category = "Skins";
    public const string Skin_Name = "SkinName";
    public const string Skin_IsUnlocked = "IsBuyable";
    public const string Skin_IsUsed = "IsUsed";
    public const string Skin_IsOwned = "IsOwned";
    public const string Skin_IsCompletePack = "IsCompletePack";

    private List<SkinProgressData> _skins;

    #region Monobehaviours

    public SkinProgressDataItemRepository():base(Category)
    {
        _skins = new List<SkinProgressData>();
        // Must follow the list creation, since each polled item is appended to _skins.
        PollCategoryList();
    }

    #endregion

    #region Category Polling

    protected override void GetItemFromCategory(JToken token)
    {
        var data = new SkinProgressData();
        var skinName = GetAsString(token, Type_Strings, Skin_Name, Value);
        var isOwned = GetAsString(token, Type_Booleans, Skin_IsOwned, Value);
        var isUsed = GetAsString(token, Type_Booleans, Skin_IsUsed, Value);
        var isCompletePack = GetAsString(token, Type_Booleans, Skin_IsCompletePack, Value);
        // SaveSystem.GetSkinByID matches on this ID and returns the first hit, so duplicate names
        // hide later skins.
        data.ID = skinName;
        bool.TryParse(isOwned, out data.IsOwned);
        bool.TryParse(isUsed, out data.IsUsed);
        bool.TryParse(isCompletePack, out data.IsCompletePack);
        _skins.Add(data);
    }

    #endregion

    #region Retrieving Data

    public SkinProgressData GetDataByIndex(int index)
    {
        // No bounds check, so an index outside the list throws ArgumentOutOfRangeException.
        return _skins[index];
    }

    public SkinProgressData[] GetAll()
    {
        return _skins.ToArray();
    }

    #endregion
}
