/*
 * Declares the option enumerations the Curvy namespace uses for connection heading, Bezier mode,
 * clamping, interpolation, orientation, swirl, plane, position mode, repeat order, gizmo display
 * and update timing.
 */
using System;

namespace FluffyUnderware.Curvy
{
    public enum ConnectionHeadingEnum
    {
        /// <summary>
        /// Minus, Sharp and Plus hold -1, 0 and 1, and Auto sits past them at 2.
        /// </summary>
        Minus = -1,
        Sharp = 0,
        Plus = 1,
        Auto = 2
    }

    public enum CurvyBezierModeEnum
    {
        /// <summary>
        /// The non-zero values 1, 2 and 4 each occupy a separate bit.
        /// </summary>
        None = 0,
        Direction = 1,
        Length = 2,
        Connections = 4
    }

    public enum CurvyClamping
    {
        Clamp,
        Loop,
        PingPong
    }

    public enum CurvyInterpolation
    {
        Linear,
        CatmullRom,
        TCB,
        Bezier
    }

    public enum CurvyOrientation
    {
        None,
        Dynamic,
        Static
    }

    public enum CurvyOrientationSwirl
    {
        None,
        Segment,
        AnchorGroup,
        AnchorGroupAbs
    }

    public enum CurvyPlane
    {
        XY,
        XZ,
        YZ
    }

    public enum CurvyPositionMode
    {
        Relative,
        WorldUnits
    }

    public enum CurvyRepeatingOrderEnum
    {
        Random,
        Row
    }

    /// <summary>
    /// Each gizmo owns one bit starting at 2, so the value 1 has no member; Curve | Tangents is 10,
    /// and All is 65535, setting all of the low sixteen bits.
    /// </summary>
    [Flags]
    public enum CurvySplineGizmos
    {
        None = 0,
        Curve = 2,
        Approximation = 4,
        Tangents = 8,
        Orientation = 16,
        Labels = 32,
        Metadata = 64,
        Bounds = 128,
        All = 65535
    }

    public enum CurvyUpdateMethod
    {
        Update,
        LateUpdate,
        FixedUpdate
    }
}
