/*
 * Serializable per-mission save state: unlock and bonus flags plus which of three stars are
 * earned.
 */
using System;

[Serializable]
public class MissionProgressData
{
    public string ID;
    public bool IsUnlocked;
    public bool IsBonus;
    public bool FirstStarUnlocked;
    public bool SecondStarUnlocked;
    public bool ThirdStarUnlocked;
}
