/*
 * Item owned by an IPool: it exposes its GameObject, Transform and pool, and can be enabled,
 * disabled and reset. Automatic-handling state is set together with a pool, and Ready pairs with
 * the OnReady event.
 */
using System;
using UnityEngine;

namespace WelbeVel.Pool.Api
{
    public interface IPoolableItem
    {
        event Action OnReady;

        GameObject GameObject { get; }
        Transform Transform { get; }

        IPool Pool { get; }

        bool IsAutomatic { get; }
        bool IsEnabled { get; }
        bool IsAlive { get; }

        void SetAutomaticState(bool state, IPool pool);
        void ResetState();

        void Enable();
        void Disable();

        void Ready();
    }
}
