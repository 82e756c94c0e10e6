using UnityEngine;
using FluffyUnderware.DevTools.Extensions;
using System.Xml.Serialization;
using FluffyUnderware.DevTools;

namespace FluffyUnderware.Curvy.Utils
{
    /// <summary>
    /// Serialization space for serializing Controlpoints
    /// </summary>
    public enum CurvySerializationSpace
    {
        /// <summary>World space</summary>
        World,
        /// <summary>Serialize positions in relation to Controlpoint's own transform</summary>
        Self,
        /// <summary>Serialize positions in relation to Spline's transform</summary>
        WorldSpline
    }

}
