/*
 * Declares Curvy generator contracts: a countable collection exposing components as an array, a
 * loader that creates and destroys components for a module in a named context, and modules that
 * answer slot data requests.
 */
using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    public interface ICGResourceCollection
    {
        int Count { get; }

        Component[] ItemsArray { get; }
    }

    public interface ICGResourceLoader
    {
        Component Create(CGModule module, string context);

        void Destroy(CGModule module, Component obj, string context, bool kill);
    }

    public interface IExternalInput
    {
        bool SupportsIPE { get; }
    }

    /// <summary>
    /// A path provider must also answer OnSlotDataRequest, since it extends that contract.
    /// </summary>
    public interface IOnRequestPath : IOnRequestProcessing
    {
        float PathLength { get; }

        bool PathIsClosed { get; }
    }

    public interface IOnRequestProcessing
    {
        /// <summary>
        /// The params array lets a caller pass zero or more request parameters.
        /// </summary>
        CGData[] OnSlotDataRequest(CGModuleInputSlot requestedBy, CGModuleOutputSlot requestedSlot, params CGDataRequestParameter[] requests);
    }
}
