/*
 * Serializable UnityEvent that hands the purchased IAPProduct to its listeners.
 */
using UnityEngine.Events;

namespace WelbeVel.IAP
{
    [System.Serializable]
    public class OnProductPurchaseEvent : UnityEvent<IAPProduct>
    {

    }
}
