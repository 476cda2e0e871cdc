using System.Collections;
using UnityEngine;

// Screen fade around a level change: LoadLevel fades out over fadeOutTime, loads the level, fades in over fadeInTime;
// Fading is true meanwhile (modules wait on it before they start). Levels are not swapped in the stand-in world:
// the views of the game stay where they are.
public class AutoFade : MonoBehaviour
{
    private static AutoFade _instance;
    private static bool _fading;

    public Color color;
    public float alpha;
    public string level;

    public static bool Fading
    {
        get { return _fading; }
    }

    public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
    {
        if (_fading) return;
        if (_instance == null)
        {
            GameObject go = new GameObject("AutoFade");
            Object.DontDestroyOnLoad(go);
            _instance = go.AddComponent<AutoFade>();
        }
        _fading = true;
        _instance.StartCoroutine(_instance._Fade(level, fadeOutTime, fadeInTime, color));
    }

    private IEnumerator _Fade(string level, float fadeOutTime, float fadeInTime, Color color)
    {
        this.color = color;
        this.level = level;
        for (float t = 0; t < fadeOutTime; t += Time.deltaTime)
        {
            alpha = Mathf.Clamp01(t / fadeOutTime);
            yield return null;
        }
        alpha = 1f;
        Log.Debug("AutoFade: level " + level);
        for (float t = 0; t < fadeInTime; t += Time.deltaTime)
        {
            alpha = 1f - Mathf.Clamp01(t / fadeInTime);
            yield return null;
        }
        alpha = 0f;
        _fading = false;
    }
}
