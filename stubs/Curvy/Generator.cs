// Stand-in for Curvy's generator and metadata names (FluffyUnderware.Curvy, FluffyUnderware.Curvy.Generator): declarations only.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public interface ICurvyMetadata
    {
    }
}

namespace FluffyUnderware.Curvy.Generator
{
    public class CGModule : MonoBehaviour
    {
    }

    public class CGModuleInputSlot
    {
    }

    public class CGModuleOutputSlot
    {
    }

    public class CGData
    {
    }

    public class CGDataRequestParameter
    {
    }
}
