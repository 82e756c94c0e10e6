/*
 * Declares an empty class with no members or behaviour.
 */
using UnityEngine;

namespace WelbeVel.IAP
{
    public class IAP_ID
    {
    
    }
}
