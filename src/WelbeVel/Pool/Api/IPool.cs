/*
 * Object pool contract. Instantiation takes the prefab, the starting capacity, whether the pool
 * may grow and, optionally, whether the pool acts as parent and a debug flag. Pop hands out an
 * item, optionally placed and rotated, with a handleAutomatic flag, and Push returns an item to
 * the pool.
 */
using UnityEngine;

namespace WelbeVel.Pool.Api
{
    public interface IPool
    {
        int Count { get; }

        void Instantiation(IPoolableItem prefab, int capacity, bool resizable);

        void Instantiation(IPoolableItem prefab, int capacity, bool resizable, bool debugState);

        void Instantiation(IPoolableItem prefab, int capacity, bool resizable, bool usePoolAsParent, bool debugState);

        void SetDebug(bool debugState);

        IPoolableItem Pop();

        IPoolableItem Pop(bool handleAutomatic);

        IPoolableItem Pop(Vector3 position);

        IPoolableItem Pop(Vector3 position, bool handleAutomatic);

        IPoolableItem Pop(Vector3 position, Quaternion rotation);

        IPoolableItem Pop(Vector3 position, Quaternion rotation, bool handleAutomatic);

        void Push(IPoolableItem item);
    }
}
