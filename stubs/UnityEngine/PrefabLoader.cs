// Stand-in for Unity's prefab assets: builds a template GameObject tree from the project's text prefab format.
// Line format: two spaces of indent per depth, `Name Component Component ... Component.field=value ...`;
// double quotes group text with spaces (`UILabel.text="Hello world"`); `GameObject.active=false` hides an object;
// lines starting with # are comments. Null serialized reference fields are wired to the descendant named like the field.
// A component named twice on a line is added twice; an assignment sets the latest such component named before it on the line.
// A plain serializable value (class, array, list) is JSON with single quotes: `Dynamic_MonoBehaviour.ints=[{'key':'CD','value':100}]`;
// in it a reference (GameObject, Component) is the name of an object of the prefab, a Vector2/Vector3 an array [x,y(,z)];
// so is a reference field's own value in quotes (`Layout_X.parent='GUI_X'`).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        internal static GameObject Load(string file, string assetName)
        {
            GameObject root = null;
            List<GameObject> stack = new List<GameObject>();
            List<KeyValuePair<GameObject, string>> assigns = new List<KeyValuePair<GameObject, string>>();
            List<Component> assignTargets = new List<Component>();
            List<GameObject> all = new List<GameObject>();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                lineNo++;
                string trimmed = raw.Trim();
                if (trimmed.Length == 0 || trimmed[0] == '#') continue;
                int indent = 0;
                while (indent < raw.Length && raw[indent] == ' ') indent++;
                int depth = indent / 2;
                List<string> tokens = Tokenize(trimmed);
                if (depth == 0 && root != null || depth > 0 && depth > stack.Count)
                {
                    Debug.LogError(file + ":" + lineNo + ": bad indent");
                    continue;
                }
                GameObject go = new GameObject(tokens[0], depth == 0);
                if (depth == 0) root = go;
                else EngineLoop.Reparent(go._transform, stack[depth - 1]._transform);
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                all.Add(go);
                Dictionary<string, Component> named = new Dictionary<string, Component>();
                for (int i = 1; i < tokens.Count; i++)
                {
                    string tok = tokens[i];
                    if (tok.IndexOf('=') > 0)
                    {
                        int dot = tok.LastIndexOf('.', tok.IndexOf('='));
                        assigns.Add(new KeyValuePair<GameObject, string>(go, tok));
                        assignTargets.Add(dot > 0 && named.TryGetValue(tok.Substring(0, dot), out Component bound) ? bound : null);
                        continue;
                    }
                    Type type = EngineLoop.FindType(tok);
                    if (type == null || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError(file + ":" + lineNo + ": unknown component " + tok); continue; }
                    if (type == typeof(Transform)) continue;
                    if (named.ContainsKey(tok) || !go._components.Exists(c => c.GetType() == type)) named[tok] = EngineLoop.CreateComponent(go, type);
                    else named[tok] = go._components.Find(c => c.GetType() == type);
                }
            }
            if (root == null) return null;
            _root = root;
            for (int i = 0; i < assigns.Count; i++) Assign(assigns[i].Key, assigns[i].Value, file, assignTargets[i]);
            _root = null;
            foreach (GameObject go in all)
                foreach (Component c in go._components)
                    if (c.GetType().Assembly != typeof(GameObject).Assembly) Wire(go, c);
            return root;
        }

        static List<string> Tokenize(string line)
        {
            List<string> tokens = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (quoted && ch == '\\' && i + 1 < line.Length)
                {
                    char n = line[++i];
                    sb.Append(n == 'n' ? '\n' : n);
                }
                else if (ch == '"') { quoted = !quoted; any = true; }
                else if (!quoted && char.IsWhiteSpace(ch))
                {
                    if (sb.Length > 0 || any) tokens.Add(sb.ToString());
                    sb.Clear();
                    any = false;
                }
                else sb.Append(ch);
            }
            if (sb.Length > 0 || any) tokens.Add(sb.ToString());
            return tokens;
        }

        static void Assign(GameObject go, string token, string file, Component bound = null)
        {
            int eq = token.IndexOf('=');
            string lhs = token.Substring(0, eq), value = token.Substring(eq + 1);
            int dot = lhs.LastIndexOf('.');
            if (dot <= 0) { Debug.LogError(file + ": bad assignment " + token); return; }
            string compName = lhs.Substring(0, dot), member = lhs.Substring(dot + 1);
            object target = null;
            if (compName == "GameObject")
            {
                if (member == "active" || member == "activeSelf") { go._activeSelf = (bool)Parse(value, typeof(bool)); return; }
                target = go;
            }
            else if (bound != null) target = bound;
            else
                foreach (Component c in go._components)
                    if (c.GetType().Name == compName || c.GetType().FullName == compName) { target = c; break; }
            if (target == null) { Debug.LogError(file + ": " + go.name + " has no component " + compName); return; }
            try
            {
                if (!SetMember(target, member, value)) Debug.LogError(file + ": " + compName + " has no field " + member);
            }
            catch (Exception e) { Debug.LogError(file + ": " + token + ": " + e.Message); }
        }

        static bool SetMember(object target, string member, string value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(member, flags);
                if (f != null) { f.SetValue(target, Parse(value, f.FieldType)); return true; }
                PropertyInfo p = t.GetProperty(member, flags);
                if (p != null && p.CanWrite) { p.SetValue(target, Parse(value, p.PropertyType)); return true; }
            }
            return false;
        }

        internal static object Parse(string s, Type t)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return s;
            if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t.IsPrimitive || t == typeof(decimal)) return Convert.ChangeType(s, t, inv);
            string[] parts = s.Split(',');
            float F(int i) { return i < parts.Length ? float.Parse(parts[i].Trim(), inv) : 0f; }
            if (t == typeof(Color)) return new Color(F(0), F(1), F(2), parts.Length > 3 ? F(3) : 1f);
            if (t == typeof(Color32)) return (Color32)new Color(F(0), F(1), F(2), parts.Length > 3 ? F(3) : 1f);
            if (t == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
            if (t == typeof(Vector2)) return new Vector2(F(0), F(1));
            if (t == typeof(Vector4)) return new Vector4(F(0), F(1), F(2), F(3));
            if (t == typeof(Quaternion)) return Quaternion.Euler(F(0), F(1), F(2));
            if (IsRef(t) && s.StartsWith("'")) return System.Text.Json.JsonSerializer.Deserialize(s.Replace('\'', '"'), t, _jsonOptions);
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(s, t);
            if (s.StartsWith("[") || s.StartsWith("{"))
                return System.Text.Json.JsonSerializer.Deserialize(s.Replace('\'', '"'), t, _jsonOptions);
            throw new FormatException("cannot parse a " + t.Name);
        }

        [ThreadStatic] static GameObject _root;
        static readonly System.Text.Json.JsonSerializerOptions _jsonOptions = new System.Text.Json.JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonValue<Vector2>(f => new Vector2(f[0], f[1])), new JsonValue<Vector3>(f => new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f)), new JsonRef() }
        };

        class JsonValue<T> : System.Text.Json.Serialization.JsonConverter<T>
        {
            readonly Func<float[], T> _make;
            public JsonValue(Func<float[], T> make) { _make = make; }
            public override T Read(ref System.Text.Json.Utf8JsonReader reader, Type type, System.Text.Json.JsonSerializerOptions options)
            {
                return _make(System.Text.Json.JsonSerializer.Deserialize<float[]>(ref reader));
            }
            public override void Write(System.Text.Json.Utf8JsonWriter writer, T value, System.Text.Json.JsonSerializerOptions options) { throw new NotSupportedException(); }
        }

        class JsonRef : System.Text.Json.Serialization.JsonConverterFactory
        {
            public override bool CanConvert(Type t) { return IsRef(t); }
            public override System.Text.Json.Serialization.JsonConverter CreateConverter(Type t, System.Text.Json.JsonSerializerOptions options)
            {
                return (System.Text.Json.Serialization.JsonConverter)Activator.CreateInstance(typeof(JsonName<>).MakeGenericType(t));
            }
        }

        class JsonName<T> : System.Text.Json.Serialization.JsonConverter<T> where T : Object
        {
            public override T Read(ref System.Text.Json.Utf8JsonReader reader, Type type, System.Text.Json.JsonSerializerOptions options)
            {
                string name = reader.GetString();
                GameObject go = _root == null ? null : _root.name == name ? _root : FindDescendant(_root, name);
                return go == null ? null : (T)RefOf(go, type);
            }
            public override void Write(System.Text.Json.Utf8JsonWriter writer, T value, System.Text.Json.JsonSerializerOptions options) { throw new NotSupportedException(); }
        }

        static bool IsRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

        static Object RefOf(GameObject go, Type t)
        {
            if (t == typeof(GameObject)) return go;
            if (t == typeof(Transform)) return go._transform;
            return go.GetComponent(t);
        }

        /// <summary>
        /// Unity leaves an unset serialized reference null; here, after all assignments have run, a
        /// field of a game component that is still null or an empty collection is filled from the
        /// first descendant whose name equals the field name, searched breadth first. A prefab
        /// therefore gets links that its text never spells out.
        /// </summary>
        static void Wire(GameObject owner, Component c)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
            {
                object cur = f.GetValue(c);
                if (cur == null || cur is ICollection col && col.Count == 0) WireTo(c, f, FindDescendant(owner, f.Name));
            }
        }

        // A reference field gets hit's component (or hit); a list or array of references gets hit's children in order.
        static bool WireTo(object c, FieldInfo f, GameObject hit)
        {
            Type ft = f.FieldType;
            if (hit == null) return false;
            if (IsRef(ft)) { f.SetValue(c, RefOf(hit, ft)); return true; }
            Type et = ft.IsArray ? ft.GetElementType()
                : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            if (et == null) return false;
            List<Transform> kids = hit._transform._children;
            if (!IsRef(et))
            {
                // a list of serializable objects: one a child, their reference fields wired within that child
                if (!et.IsClass || !et.IsSerializable) return false;
                IList items = ft.IsArray ? Array.CreateInstance(et, kids.Count) : (IList)Activator.CreateInstance(ft);
                for (int i = 0; i < kids.Count; i++)
                {
                    object item = Activator.CreateInstance(et);
                    foreach (FieldInfo g in Cloner.SerializedFields(et))
                    {
                        GameObject part = IsRef(g.FieldType) ? FindDescendant(kids[i]._gameObject, g.Name) : null;
                        if (part != null) g.SetValue(item, RefOf(part, g.FieldType));
                    }
                    if (ft.IsArray) items[i] = item; else items.Add(item);
                }
                f.SetValue(c, items);
                return true;
            }
            if (ft.IsArray)
            {
                Array arr = Array.CreateInstance(et, kids.Count);
                for (int i = 0; i < kids.Count; i++) arr.SetValue(RefOf(kids[i]._gameObject, et), i);
                f.SetValue(c, arr);
            }
            else
            {
                IList list = (IList)Activator.CreateInstance(ft);
                foreach (Transform k in kids) list.Add(RefOf(k._gameObject, et));
                f.SetValue(c, list);
            }
            return true;
        }

        static GameObject FindDescendant(GameObject owner, string name)
        {
            Queue<Transform> queue = new Queue<Transform>(owner._transform._children);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (t._gameObject.name == name) return t._gameObject;
                foreach (Transform k in t._children) queue.Enqueue(k);
            }
            return null;
        }
    }
}
