using UnityEngine;

/// <summary>
/// Terrain modifier that removes earth only while inside a flatten zone and credits what it removes
/// to that zone's target.
/// </summary>
public class BulldozerTerrainModifier : TerrainModifier
{
    private bool InZone;
    private FlattenTarget curTarget;

    /// <summary>
    /// The base sets the full factor at start; the blade starts outside any zone, so it is zeroed
    /// unless a zone was entered first.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        subtractFactor = InZone ? terrainSubtractFactor : 0;
    }

    public void ToggleInZone(bool state, FlattenTarget target = null) 
    {
        InZone = state;
        curTarget = target;
        // Outside a zone the subtract factor is zero, so driving over terrain no longer digs into
        // it.
        subtractFactor = InZone ? terrainSubtractFactor : 0;
    }
    protected override void OnTerrainModified(float amount)
    {
        if (InZone) 
        {
            // Assumes a non-null target was passed whenever state is true; a zone entered without
            // a target would throw here.
            curTarget.GiveSand(amount);
        }
    }
}
