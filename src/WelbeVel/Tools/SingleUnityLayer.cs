using System;

namespace WelbeVel.Tools
{
    /// <summary>
    /// One layer picked in the inspector, kept as its index (0 to 31), for setting an object's layer.
    /// </summary>
    [Serializable]
    public class SingleUnityLayer
    {
        public int LayerIndex;
    }
}
