/*
 * Control flags: Drivable and Opperatable bits, with 3 meaning both.
 */
using System;

[Flags]
public enum VehicleControlType
{
    NotControllable = 0,
    Drivable = 1,
    Opperatable = 2,
    DrivableAndOpperatable = 3
}
