/*
 * Finds objects in view trees and paints NGUI widgets. GetChildByName runs a depth-first _Find
 * from the root and then converts the hit with _As, which returns either the GameObject or one of
 * its components. Both GetChildrenByName forms and the extension method are built on top of it.
 * The button helpers write a colour or sprite both to the UIButton's own state and to its widgets,
 * and SetButtonEnableColor derives whether the button is enabled from the colour it is given. The
 * sprite helpers build frame names from a quality number, and GetColorCode wraps text in NGUI
 * colour markup.
 */
using System.Collections.Generic;
using Basic.Views;
using UnityEngine;

namespace Basic.Managers
{
    // Lookups in view trees and the small sprite/colour helpers the screens share.
    public static class UIUtil
    {
        /// <summary>
        /// Also works as a marker: SetButtonEnableColor disables a button given this colour or
        /// BtnGray.
        /// </summary>
        public static Color GrayColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color BtnWrite = Color.white;
        public static Color BtnGray = new Color(0.4f, 0.4f, 0.4f, 1f);

        // The first descendant (depth first, the root included) named childName, as T (a component on it, or the
        // GameObject itself); inactive objects are searched only when includeInactive is set.
        public static T GetChildByName<T>(GameObject root, string childName, bool includeInactive = false) where T : class
        {
            // A null root gives null instead of throwing.
            if (root == null) return null;
            // a copy not yet shown (a template's clone) is looked into before it is shown
            Transform found = _Find(root.transform, childName, includeInactive || !root.activeSelf);
            // A node with the right name but no component of type T still gives null; the search
            // does not go on to a later node with the same name.
            return found == null ? null : _As<T>(found.gameObject);
        }

        public static T GetChildByName<T>(Component root, string childName, bool includeInactive = false) where T : class
        {
            return root == null ? null : GetChildByName<T>(root.gameObject, childName, includeInactive);
        }

        public static List<T> GetChildrenByName<T>(GameObject root, string prefix, int from, int to, bool includeInactive = false) where T : class
        {
            List<T> list = new List<T>();
            // The range includes both ends: prefix "slot", from 1, to 3 looks up slot1, slot2 and
            // slot3. Missing names are skipped, so the list can be shorter than the range and its
            // indexes then no longer match the numbers.
            for (int i = from; i <= to; i++)
            {
                T item = GetChildByName<T>(root, prefix + i, includeInactive);
                if (item != null) list.Add(item);
            }
            return list;
        }

        public static List<T> GetChildrenByName<T>(GameObject root, bool includeInactive, string[] names) where T : class
        {
            List<T> list = new List<T>();
            // names must not be null; the result keeps the order of names, without the entries
            // that were not found.
            foreach (string n in names)
            {
                T item = GetChildByName<T>(root, n, includeInactive);
                if (item != null) list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Returns the first component in array order whose object name matches exactly; a null
        /// array and null entries are passed over.
        /// </summary>
        public static T GetComponentByName<T>(T[] components, string objectName) where T : Component
        {
            if (components == null) return null;
            foreach (T c in components)
                if (c != null && c.gameObject.name == objectName) return c;
            return null;
        }

        public static T GetPanel<T>() where T : Component
        {
            // Walks the panels in the order of allPanelsWithFixDepth and returns the first one
            // that either is a T or carries one.
            foreach (Panel p in Panel.allPanelsWithFixDepth)
            {
                if (p == null) continue;
                T c = p as T ?? p.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        public static void SetButtonColor(UIButton button, Color color)
        {
            if (button == null) return;
            // defaultColor is set as well as the widget colours, so the button's own colour state
            // agrees with what is painted.
            button.defaultColor = color;
            UIWidget widget = button.GetComponent<UIWidget>();
            if (widget != null) widget.color = color;
            // The true argument includes inactive children, so hidden parts of the button are
            // tinted too.
            foreach (UIWidget w in button.GetComponentsInChildren<UIWidget>(true)) w.color = color;
        }

        public static void SetButtonEnableColor(UIButton button, Color color)
        {
            if (button == null) return;
            // Enabled state comes from the colour: BtnGray gives a disabled button tinted 0.4
            // grey, Color.white gives an enabled white one, and any colour other than the two
            // greys enables the button.
            button.isEnabled = color != GrayColor && color != BtnGray;
            SetButtonColor(button, color);
        }

        public static void SetButtonSpriteName(UIButton button, string spriteName)
        {
            if (button == null) return;
            // normalSprite is set together with the UISprite, so the button's own sprite state
            // matches the sprite now shown.
            button.normalSprite = spriteName;
            UISprite sprite = button.GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = spriteName;
        }

        // Item icon, its quality frame ("frame_<quality>") and the part badge of equipment.
        public static void SetItemSprite(UISprite icon, UISprite frame, UISprite part, GoodsEntity goods, bool showPart = true)
        {
            if (goods == null) return;
            if (icon != null) icon.spriteName = goods.icon;
            // The frame sprite is named after the quality number, so quality 3 gives "frame_3".
            if (frame != null) frame.spriteName = "frame_" + goods.quality;
            if (part != null)
            {
                // The badge is hidden when showPart is false or the goods have no part; otherwise
                // it is shown with the part as its sprite.
                bool hasPart = showPart && !string.IsNullOrEmpty(goods.part);
                part.gameObject.SetActive(hasPart);
                if (hasPart) part.spriteName = goods.part;
            }
        }

        // Soul-stone (chip) icon with its grade frame.
        public static void SetChipSprite(UISprite icon, UISprite grade, string spriteName, int quality, bool gray = false)
        {
            if (icon != null)
            {
                icon.spriteName = spriteName;
                // Resets the icon to white when gray is false, so a reused icon does not keep an
                // earlier grey tint.
                icon.color = gray ? GrayColor : Color.white;
            }
            if (grade != null) grade.spriteName = "frame_" + quality;
        }

        public static void SetPlayerIconSprite(UISprite sprite, string icon)
        {
            if (sprite != null) sprite.spriteName = icon;
        }

        public static string GetColorCode(Color color, string text)
        {
            Color32 c = color;
            // Color32 turns the 0–1 channels into bytes, and alpha is dropped: Color.red with "Hi"
            // gives "[ff0000]Hi[-]".
            return string.Format("[{0:x2}{1:x2}{2:x2}]{3}[-]", c.r, c.g, c.b, text);
        }

        private static Transform _Find(Transform t, string childName, bool includeInactive)
        {
            // Tests activeSelf on each node, the root included, so an inactive object hides its
            // whole subtree from the search.
            if (!includeInactive && !t.gameObject.activeSelf) return null;
            if (t.name == childName) return t;
            // Children are searched depth first in sibling order, and the first match wins; the
            // root itself can match too.
            for (int i = 0; i < t.childCount; i++)
            {
                Transform found = _Find(t.GetChild(i), childName, includeInactive);
                if (found != null) return found;
            }
            return null;
        }

        private static T _As<T>(GameObject go) where T : class
        {
            // GameObject is not a component, so it is returned directly instead of through
            // GetComponent.
            if (typeof(T) == typeof(GameObject)) return go as T;
            // Only the found object is looked at, not its children; the result is null when it
            // carries no T.
            return go.GetComponent(typeof(T)) as T;
        }
    }

    public static class GameObjectExtensions
    {
        public static T GetChildByName<T>(this GameObject root, string childName, bool includeInactive = false) where T : class
        {
            return UIUtil.GetChildByName<T>(root, childName, includeInactive);
        }

        // Takes a view away: a panel is closed, the object recycled (Pool).
        public static void DestroyUI(this GameObject go)
        {
            // Hands the object to Pool.Recycle and does nothing else.
            Pool.Recycle(go);
        }
    }
}
