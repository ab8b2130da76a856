// Stand-in for Rhino's SDK (RhinoCommon): the Rhino.Collections namespace, which the project
// imports without calling anything in it.
namespace Rhino.Collections
{
    internal static class NamespaceMarker
    {
    }
}
