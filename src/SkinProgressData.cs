/*
 * Serializable per-skin save state: ownership, use, pack flag and individually unlocked vehicles.
 */
using System;
using UnityEngine;

[Serializable]
public class SkinProgressData
{
    public string ID;
    public bool IsUsed;
    public bool IsOwned;
    public bool IsCompletePack;
    public string[] VehicleIDs;
}
