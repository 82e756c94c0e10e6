/*
 * Serializable UnityEvent types that the inspector can set: a failure message with its product, a
 * pair of strings, and a single string.
 */
using UnityEngine.Events;

namespace WelbeVel.IAP
{
    [System.Serializable]
    public class OnFailPurchaseProductEvent : UnityEvent<string, IAPProduct>
    { }

    [System.Serializable]
    public class OnUnrecognizedPurchaseEvent : UnityEvent<string, string>
    { }

    [System.Serializable]
    public class OnInitializeFailEvent : UnityEvent<string>
    { }
}
