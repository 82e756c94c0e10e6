/*
 * Serializable barrier record that the barrier repository fills and the save file holds.
 */
using System;

[Serializable]
public class BarrierData
{
    public int ID;
    public int Stars;
    public int BarrierAfterMission;
    public bool IsEndBarrier;
    public bool IsUnlocked;
}
