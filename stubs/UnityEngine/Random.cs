// Stand-in for UnityEngine.Random: pseudo-random numbers.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random _rng = new System.Random();
        static int _seed;

        public static int seed { get { return _seed; } set { _seed = value; _rng = new System.Random(value); } }
        public static void InitState(int seed) { Random.seed = seed; }

        /// <summary>
        /// System.Random.NextDouble stays below 1, so value and the float Range never return their
        /// upper end here, whereas Unity's value can be exactly 1.
        /// </summary>
        public static float value { get { lock (_rng) return (float)_rng.NextDouble(); } }
        public static float Range(float min, float max) { return min + (max - min) * value; }
        public static int Range(int min, int max)
        {
            // When max is below min this stub returns min, whereas Unity still picks a value
            // between the two bounds.
            if (max <= min) return min;
            lock (_rng) return _rng.Next(min, max);
        }
        public static Vector2 insideUnitCircle
        {
            get
            {
                float a = value * 2f * Mathf.PI, r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
            }
        }
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
                return v;
            }
        }
        public static Vector3 onUnitSphere { get { Vector3 v; do v = insideUnitSphere; while (v.sqrMagnitude < 1E-6f); return v.normalized; } }
        public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
    }
}
