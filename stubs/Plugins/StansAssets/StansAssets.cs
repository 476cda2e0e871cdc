// Stand-in for Stan's Assets (SA.Common): only imported by the game's files, nothing used. The internal marker keeps the namespace visible
// to other assemblies (an empty namespace does not reach the metadata).
namespace SA.Common.Models
{
    internal static class NamespaceMarker
    {
    }
}
