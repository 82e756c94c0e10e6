/*
 * Serializable root of the save file, grouping mission, skin and barrier progress with the total
 * star count.
 */
using System;

[Serializable]
public class PlayerProgressData
{
    public MissionProgressData[] MissionProgressDatas;
    public SkinProgressData[] SkinProgressData;
    public BarrierData[] BarriersData;
    public int TotalStars;
}
