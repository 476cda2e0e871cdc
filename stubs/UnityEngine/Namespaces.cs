// Stand-in for UnityEngine sub-namespaces the game only imports with `using` (UI, EventSystems, SocialPlatforms, iOS): nothing of them is used,
// so each holds one internal marker type (a namespace without types does not exist in a referenced assembly).
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
namespace UnityEngine.EventSystems { internal static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespaceMarker { } }
namespace UnityEngine.iOS { internal static class NamespaceMarker { } }
