// Stand-in for small UnityEngine value types the game reads: TextAnchor, LayerMask (layer names of the project settings).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public struct LayerMask
    {
        // Unity's built-in layers; a user layer name gets the next free slot (8..31) the first time it is asked for.
        static readonly List<string> _names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
        };

        int _mask;

        public int value { get { return _mask; } set { _mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask._mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m._mask = intVal; return m; }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (_names)
            {
                int i = _names.IndexOf(layerName);
                if (i >= 0) return i;
                if (_names.Count >= 32) return -1;
                _names.Add(layerName);
                return _names.Count - 1;
            }
        }
    }
}
