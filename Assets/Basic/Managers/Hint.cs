using System.Collections;
using UnityEngine;

namespace Basic.Managers
{
    // A short message that floats over the UI for a moment (view GUI_Hint: its first label shows the text; without
    // that view a bare label object named GUI_Hint is made). The text is also logged.
    public static class Hint
    {
        public const float SHOW_TIME = 2f;

        public static void Show(string text)
        {
            Show(text, 0);
        }

        public static void Show(string text, int fontSize)
        {
            _Show(text, fontSize, null);
        }

        public static void Show(string text, int fontSize, Color color)
        {
            _Show(text, fontSize, color);
        }

        private static void _Show(string text, int fontSize, Color? color)
        {
            Log.Debug("[Hint] " + text);
            GameObject go = FrameworkViews.Open(ResConfig.GUI_HINT, false);
            UILabel label = go.GetComponentInChildren<UILabel>();
            label.text = text;
            if (fontSize > 0) label.fontSize = fontSize;
            if (color.HasValue) label.color = color.Value;
            FrameworkRunner.Run(_HideLater(go));
        }

        private static IEnumerator _HideLater(GameObject go)
        {
            yield return new WaitForSeconds(SHOW_TIME);
            if (go != null) Pool.Recycle(go);
        }
    }

    // Views of the framework itself (hint, notify, loading): loaded from their prefab when the game has one,
    // otherwise made in code: a root with a label "txtContent" (and, to block touches, a full-screen collider).
    internal static class FrameworkViews
    {
        internal static GameObject Open(string viewName, bool blockTouch)
        {
            Transform parent = Scene.Instance != null ? Scene.Instance.uiLayer2D : null;
            if (UnityEngine.Resources.Load<GameObject>(Resourcer.PathOf(Pool.GUI_BUNDLE, viewName)) != null)
                return Pool.GetUI(viewName, parent);
            GameObject go = new GameObject(viewName);
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.AddComponent<UIPanel>().depth = 5000;
            if (blockTouch)
            {
                BoxCollider box = go.AddComponent<BoxCollider>();
                box.size = new Vector3(GameConfig.UISIZE.x * 2f, GameConfig.UISIZE.y * 2f, 0f);
            }
            GameObject label = new GameObject("txtContent");
            label.transform.parent = go.transform;
            label.transform.localPosition = Vector3.zero;
            label.transform.localScale = Vector3.one;
            label.AddComponent<UILabel>();
            return go;
        }
    }
}
