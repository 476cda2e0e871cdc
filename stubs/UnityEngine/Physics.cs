// Stand-in for UnityEngine physics data (Collider, BoxCollider, RaycastHit): shapes hold their values; nothing collides.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }
}
