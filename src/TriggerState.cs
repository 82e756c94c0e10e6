/*
 * Trigger phase flags: Enter, Stay and Exit bits plus their combinations.
 */
using System;

[Flags]
public enum TriggerState
{
    Enter = 1,
    Stay = 2,
    Exit = 4,
    EnterExit = 5,
    EnterStay = 3,
    ExitStay = 6,
    EnterStayExit = 7
}
