/*
 * Collects two string lists from the PlayerData category: vehicle names and the bonus skin order.
 * Each list comes from a stringsCollection property whose items array holds objects with the text
 * under value. Every item in the category appends to both lists, so several items concatenate in
 * catalogue order.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class PlayerDataItemRepository : Repository
{
    public const string Category = "PlayerData";
    public const string VehicleNames = "VehicleNames";
    public const string Items = "items";
    public const string BonusSkinOrder = "BonusSkinOrder";

    private List<string> _vehicleNames;
    private List<string> _bonusSkinOrder;

    #region Monobehaviours

    public PlayerDataItemRepository() : base(Category)
    {
        _vehicleNames = new List<string>();
        _bonusSkinOrder = new List<string>();
        PollCategoryList();
    }

    #endregion

    #region Category Polling

    protected override void GetItemFromCategory(JToken token)
    {
        // Every PlayerData item must carry both collections as arrays. When GetAsJtoken finds none
        // it returns null, and the as-cast also yields null for a non-array, so the loops below
        // would throw.
        var vehicleNames = (GetAsJtoken(token, Type_StringsCollection, VehicleNames, Items) as JArray);
        var bonusSkins = (GetAsJtoken(token, Type_StringsCollection, BonusSkinOrder, Items) as JArray);
        foreach (var item in vehicleNames)
        {
            // Each element is an object; its value field is turned into text with ToString.
            _vehicleNames.Add(item[Value].ToString());
        }

        foreach (var item in bonusSkins)
        {
            _bonusSkinOrder.Add(item[Value].ToString());
        }
    }

    #endregion

    #region Retrieving Data

    public string[] GetAllVehicleNames()
    {
        return _vehicleNames.ToArray();
    }

    public string[] GetBonusSkinOrder()
    {
        return _bonusSkinOrder.ToArray();
    }

    #endregion
}
