// Stand-in for Unity's ScriptableObject assets: fills the serialized fields of a new instance from a JSON file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    internal static class JsonAsset
    {
        internal static ScriptableObject Load(string json, Type type, string name)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = name;
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
                Fill(so, doc.RootElement);
            EngineLoop.Call(so, "Awake");
            EngineLoop.Call(so, "OnEnable");
            return so;
        }

        static void Fill(object target, JsonElement e)
        {
            if (e.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
            {
                // If no exact field name matches, a case-insensitive match is tried next, so
                // "Speed" fills speed; Unity's serializer only matches exact field names.
                if (!e.TryGetProperty(f.Name, out JsonElement v))
                {
                    bool found = false;
                    foreach (JsonProperty p in e.EnumerateObject())
                        if (string.Equals(p.Name, f.Name, StringComparison.OrdinalIgnoreCase)) { v = p.Value; found = true; break; }
                    if (!found) continue;
                }
                f.SetValue(target, ToValue(v, f.FieldType));
            }
        }

        static object ToValue(JsonElement v, Type t)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            Type under = Nullable.GetUnderlyingType(t);
            if (under != null) t = under;
            string text = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(string)) return text;
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || v.ValueKind != JsonValueKind.False && (text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase));
            if (t.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt64()) : Enum.Parse(t, text, true);
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (t == typeof(float) || t == typeof(double) || t == typeof(decimal)) return Convert.ChangeType(double.Parse(text, inv), t, inv);
                if (long.TryParse(text, NumberStyles.Integer, inv, out long l)) return Convert.ChangeType(l, t, inv);
                return Convert.ChangeType(Math.Round(double.Parse(text, inv)), t, inv);
            }
            if (typeof(Object).IsAssignableFrom(t)) return v.ValueKind == JsonValueKind.String ? Resources.Load(text, t) : null;
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                if (v.ValueKind != JsonValueKind.Array) return Array.CreateInstance(et, 0);
                Array arr = Array.CreateInstance(et, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray()) arr.SetValue(ToValue(item, et), i++);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                if (v.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement item in v.EnumerateArray()) list.Add(ToValue(item, et));
                return list;
            }
            // Dictionary fields are filled from a JSON object, with each key converted to the key
            // type, although Unity's serializer does not store dictionaries at all.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                Type[] args = t.GetGenericArguments();
                IDictionary dict = (IDictionary)Activator.CreateInstance(t);
                if (v.ValueKind == JsonValueKind.Object)
                    foreach (JsonProperty p in v.EnumerateObject())
                        dict[Convert.ChangeType(p.Name, args[0], inv)] = ToValue(p.Value, args[1]);
                return dict;
            }
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            object obj = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
            Fill(obj, v);
            return obj;
        }
    }
}
