// Stand-in for UnityEngine rendering data (Renderer, MeshRenderer, MeshFilter, LineRenderer, Shader, Texture, Texture2D, RenderTexture): values only, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component { }

    public sealed class LineRenderer : Renderer
    {
        List<Vector3> _positions = new List<Vector3> { Vector3.zero, Vector3.zero };

        public int positionCount
        {
            get { return _positions.Count; }
            set
            {
                while (_positions.Count < value) _positions.Add(Vector3.zero);
                if (value >= 0 && _positions.Count > value) _positions.RemoveRange(value, _positions.Count - value);
            }
        }
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= _positions.Count) { Debug.LogError("LineRenderer.SetPosition index out of bounds: " + index); return; }
            _positions[index] = position;
        }
        public Vector3 GetPosition(int index) { return _positions[index]; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

        Shader() { }

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (_shaders)
            {
                if (!_shaders.TryGetValue(name, out Shader s) || s == null)
                    _shaders[name] = s = new Shader { name = name };
                return s;
            }
        }
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7 }

    public class Texture : Object
    {
        internal int _width, _height;

        public Texture() { }

        public int width { get { return _width; } }
        public int height { get { return _height; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        /// <summary>
        /// Only the size is kept in this stub, with no pixel data behind it, unlike a Unity
        /// texture.
        /// </summary>
        public Texture2D(int width, int height) { _width = width; _height = height; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            _width = width;
            _height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }

        /// <summary>
        /// A new texture is made on each call in this stub, whereas Unity hands out textures from a
        /// pool that are released with ReleaseTemporary.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return new RenderTexture(width, height, depthBuffer, format);
        }
    }
}
