/*
 * Turns a progress t into a value between start and end along one of the listed curves; Curve is
 * the only method and keeps no state, so one call gives one value.
 */
using UnityEngine;

// Easing curves (Robert Penner's equations, as iTween names them).
public static class EaseUtil
{
    public enum EaseType
    {
        linear,
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInCubic,
        easeOutCubic,
        easeInElastic,
        easeOutElastic,
    }

    public static float Curve(float start, float end, float t, EaseType type)
    {
        // Because t is clamped, every curve returns exactly start at t <= 0 and exactly end at t
        // >= 1.
        t = Mathf.Clamp01(t);
        float d = end - start;
        switch (type)
        {
            case EaseType.easeInQuad: return start + d * t * t;
            // Example with start 0, end 10, t 0.5: 0 - 10 * 0.5 * (0.5 - 2) = 7.5, where
            // easeInQuad gives 2.5.
            case EaseType.easeOutQuad: return start - d * t * (t - 2f);
            case EaseType.easeInOutQuad:
                // Example: start 0, end 10, t 0.75 takes the second branch: 10 * (-1.125 + 3 - 1)
                // = 8.75.
                return t < 0.5f ? start + d * 2f * t * t : start + d * (-2f * t * t + 4f * t - 1f);
            case EaseType.easeInCubic: return start + d * t * t * t;
            case EaseType.easeOutCubic: t -= 1f; return start + d * (t * t * t + 1f);
            case EaseType.easeInElastic:
                if (t <= 0f) return start;
                // The elastic formulas only come near the ends, so these returns pin them exactly.
                if (t >= 1f) return end;
                t -= 1f;
                return start - d * Mathf.Pow(2f, 10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f);
            case EaseType.easeOutElastic:
                if (t <= 0f) return start;
                if (t >= 1f) return end;
                return start + d * (Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f);
            // linear and any value without its own case fall back to a straight line.
            default: return start + d * t;
        }
    }
}
