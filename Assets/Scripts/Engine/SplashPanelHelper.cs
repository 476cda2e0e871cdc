using Basic.Managers;
using UnityEngine;

// The start views and sounds that ship with the app (GUI and SOUND folders of Resources), usable before any bundle
// is loaded: the splash, the start panel and the progress bar.
public static class SplashPanelHelper
{
    public static GameObject Get(string name)
    {
        return Pool.Get(name, Pool.GUI_BUNDLE);
    }

    public static GameObject GetUI(string name)
    {
        return Pool.GetUI(name, Scene.Instance != null ? Scene.Instance.uiLayer2D : null);
    }

    public static AudioClip GetAudio(string name)
    {
        return Resourcer.GetAudio(name, 0);
    }

    public static void DestroyUI(GameObject go)
    {
        Pool.Recycle(go);
    }
}
