// Stand-in for Curvy's DevTools extension methods (FluffyUnderware.DevTools.Extensions): declarations only.
namespace FluffyUnderware.DevTools.Extensions
{
    public static class ComponentExt
    {
    }
}
