/*
 * Objective flags: Inactive is zero, while Active and Complete are separate bits.
 */
using System;

[Flags]
public enum MissionObjectiveState
{
    Inactive = 0,
    Active = 1,
    Complete = 2
}
