// Stand-in for JsonFx: only imported by the game's files, nothing used. The internal marker keeps the namespace visible
// to other assemblies (an empty namespace does not reach the metadata).
namespace JsonFx.Json
{
    internal static class NamespaceMarker
    {
    }
}
