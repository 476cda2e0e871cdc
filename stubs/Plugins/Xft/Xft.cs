// Stand-in for Xft: only imported by the game's files, nothing used. The internal marker keeps the namespace visible
// to other assemblies (an empty namespace does not reach the metadata).
namespace Xft
{
    internal static class NamespaceMarker
    {
    }
}
