/*
 * Declares the Curvy generator's option enumerations: collider kind, aspect keeping, reference
 * source, UV axis and a yes/no/auto choice.
 */
namespace FluffyUnderware.Curvy.Generator
{
    public enum CGColliderEnum
    {
        None,
        Mesh,
        Box,
        Sphere
    }

    public enum CGKeepAspectMode
    {
        Off,
        ScaleU,
        ScaleV
    }

    public enum CGReferenceMode
    {
        Source,
        Self
    }

    public enum CGUVEnum
    {
        U,
        V
    }

    public enum CGYesNoAuto
    {
        Yes,
        No,
        Auto
    }
}
