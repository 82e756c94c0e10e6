/*
 * Relays ForkliftPallete's four UnityEvent<int> callbacks onto the event bus as event objects
 * carrying the pallet ID, and logs each one.
 */
using WelbeVel.Events.Api;
using WelbeVel.Events.Impl;
using UnityEngine.Events;
using UnityEngine;

public class ForkliftPalleteEvents : EventController {

    public void OnPalletePlaced(int id)
    {
        Debug.Log("Pallet Events - OnPalletePlaced ID : " + id);
        RaiseEvent(new PalletePlacedEvent(id));
    }

    public void OnPalleteRemoved(int id)
    {
        Debug.Log("Pallet Events - OnPalleteRemoved ID : " + id);
        RaiseEvent(new PalleteRemovedEvent(id));
    }

    public void OnPalleteConnected(int id)
    {
        Debug.Log("Pallet Events - OnPalleteConnected ID : " + id);
        RaiseEvent(new PalleteConnectedEvent(id));
    }

    public void OnPalleteDisconnected(int id)
    {
        Debug.Log("Pallet Events - OnPalletDisconnected ID : " + id);
        RaiseEvent(new PalleteDisconnectedEvent(id));
    }

}

/// <summary>
/// The four pallet event classes differ only in type. Each one carries the ID of the pallet that
/// raised it.
/// </summary>
public class PalletePlacedEvent : BaseEvent
{
    public readonly int ID;

    public PalletePlacedEvent(int id)
    {
        this.ID = id;
    }
}

public class PalleteRemovedEvent : BaseEvent
{
    public readonly int ID;

    public PalleteRemovedEvent(int id)
    {
        ID = id;
    }
}

public class PalleteConnectedEvent : BaseEvent
{
    public readonly int ID;

    public PalleteConnectedEvent(int id)
    {
        ID = id;
    }
}

public class PalleteDisconnectedEvent : BaseEvent
{
    public readonly int ID;
    public PalleteDisconnectedEvent(int id)
    {
        ID = id;
    }
}
