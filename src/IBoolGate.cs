/*
 * Contract for a gate with a validity check, an integer mask and a settable Active flag.
 */
using UnityEngine;

public interface IBoolGate
{
    bool Validate();
    int Mask();

    bool Active { get; set; }
}
