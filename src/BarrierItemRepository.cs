/*
 * Reads every item of the Barriers category into BarrierData objects when the repository is
 * constructed. It pulls numeric and boolean properties by name through the base Repository
 * helpers, and GetAllBarriers hands them out as a new array.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class BarrierItemRepository : Repository
{
    public const string Category = "Barriers";
    public const string ID = "ID";
    public const string Stars = "Stars";
    public const string IsEndBarrier = "IsEndBarrier";
    public const string BarrierAfterMission = "BarrierAfterMission";

    private List<BarrierData> _barriers;

    public BarrierItemRepository() : base(Category)
    {
        _barriers = new List<BarrierData>();
        // Runs after the list is created because polling calls GetItemFromCategory, which adds to
        // _barriers.
        PollCategoryList();
    }

    protected override void GetItemFromCategory(JToken token)
    {
        var barrier = new BarrierData();

        var id = GetAsString(token, Type_Numbers, ID, Value);
        var starCount = GetAsString(token, Type_Numbers, Stars, Value);
        var isEndBarrier = GetAsString(token, Type_Booleans, IsEndBarrier, Value);
        var afterMission = GetAsString(token, Type_Numbers, BarrierAfterMission, Value);

        // A missing property comes back as an empty string, so TryParse fails and leaves the field
        // 0 or false. IsUnlocked is not read here and stays false.
        int.TryParse(id, out barrier.ID);
        int.TryParse(starCount, out barrier.Stars);
        int.TryParse(afterMission, out barrier.BarrierAfterMission);
        bool.TryParse(isEndBarrier, out barrier.IsEndBarrier);

        _barriers.Add(barrier);
    }

    public BarrierData[] GetAllBarriers()
    {
        return _barriers.ToArray();
    }
}
