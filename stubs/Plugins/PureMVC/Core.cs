// Stand-in for PureMVC.Core: only imported by one game file (LoadingAssetsAlert.cs), nothing used. The internal marker keeps the
// namespace visible to other assemblies (an empty namespace does not reach the metadata).
namespace PureMVC.Core
{
    internal static class NamespaceMarker
    {
    }
}
