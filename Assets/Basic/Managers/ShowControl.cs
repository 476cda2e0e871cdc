/*
 * Shows a text tip by coroutine: both Show overloads hand _Show to FrameworkRunner, which waits
 * out the delay, opens the view, writes into its first child UILabel and hands the object to Pool
 * once showTime has passed. The first overload shows the tip at once with a font size and colour,
 * and the second keeps the view's own size and colour.
 */
using System.Collections;
using UnityEngine;

namespace Basic.Managers
{
    // A tip text shown at a UI position for a while (view GUI_ShowControl, else a bare label), after an optional delay.
    public static class ShowControl
    {
        public const string VIEW = "GUI_ShowControl";

        public static void Show(string text, Vector3 position, int fontSize, bool blockTouch, Color color, bool fade, float showTime)
        {
            FrameworkRunner.Run(_Show(text, 0f, blockTouch, position, showTime, fontSize, color));
        }

        public static void Show(string text, float delay, bool blockTouch, Vector3 position, float showTime)
        {
            FrameworkRunner.Run(_Show(text, delay, blockTouch, position, showTime, 0, null));
        }

        private static IEnumerator _Show(string text, float delay, bool blockTouch, Vector3 position, float showTime, int fontSize, Color? color)
        {
            if (delay > 0f) yield return new WaitForSeconds(delay);
            GameObject go = FrameworkViews.Open(VIEW, blockTouch);
            go.transform.localPosition = position;
            UILabel label = go.GetComponentInChildren<UILabel>();
            label.text = text;
            // A size of 1 or less is skipped, so the 0 passed by the second overload keeps the
            // prefab's own font size.
            if (fontSize > 1) label.fontSize = fontSize;
            if (color.HasValue) label.color = color.Value;
            yield return new WaitForSeconds(showTime);
            // A view destroyed during showTime compares equal to null under Unity's object rules,
            // so it is not handed to Pool.
            if (go != null) Pool.Recycle(go);
        }
    }
}
