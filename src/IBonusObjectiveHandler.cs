/*
 * Contract for objects that raise a parameterless FinishHandler event.
 */
using UnityEngine;
using System;

public interface IBonusObjectiveHandler
{
    event Action FinishHandler;
}
