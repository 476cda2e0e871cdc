// Stand-in for Unity's serialization as Instantiate uses it: deep copy of a tree and of its serialized fields.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> _fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly _engine = typeof(Object).Assembly;

        static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(GameObject) || t == typeof(ScriptableObject) || t == typeof(object);
        }

        internal static bool HasSerializeField(FieldInfo f)
        {
            foreach (object a in f.GetCustomAttributes(false)) if (a.GetType().Name == "SerializeField") return true;
            return false;
        }

        // Unity's serialized fields: public (not [NonSerialized]) or [SerializeField]; engine data classes keep all their fields.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (_fieldCache)
            {
                if (_fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType)
                {
                    bool engineData = t.Assembly == _engine;
                    foreach (FieldInfo f in t.GetFields(All))
                    {
                        if (f.IsStatic || f.IsLiteral || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        if (engineData || (f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0) || HasSerializeField(f)) list.Add(f);
                    }
                }
                FieldInfo[] result = list.ToArray();
                _fieldCache[type] = result;
                return result;
            }
        }

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneTree(go, parent, worldSpace, position, rotation);
            if (original is Component c)
            {
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                GameObject copy = CloneTree(c._gameObject, parent, worldSpace, position, rotation, map);
                return map.TryGetValue(c, out Object hit) ? hit : copy.GetComponent(c.GetType());
            }
            Object clone = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            ConstructorInfo ctor = original.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null) clone = (Object)ctor.Invoke(null);
            clone.name = original.name + "(Clone)";
            Dictionary<Object, Object> selfMap = new Dictionary<Object, Object> { { original, clone } };
            CopyFields(original, clone, selfMap, original.GetType().Assembly == _engine);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            return CloneTree(original, parent, worldSpace, position, rotation, new Dictionary<Object, Object>());
        }

        static GameObject CloneTree(GameObject original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation, Dictionary<Object, Object> map)
        {
            GameObject root = CopyNodes(original, null, map);
            root.name = original.name + "(Clone)";
            root._activeSelf = original._activeSelf;
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component src && !(src is Transform))
                    CopyFields(src, p.Value, map, src.GetType().Assembly == _engine);
            Transform t = root._transform;
            if (parent != null)
            {
                EngineLoop.Reparent(t, parent);
                if (worldSpace && !position.HasValue)
                {
                    Transform o = original._transform;
                    t.position = o.position;
                    t.rotation = o.rotation;
                }
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            if (root.activeInHierarchy) EngineLoop.Activate(root);
            return root;
        }

        static GameObject CopyNodes(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            dst._activeSelf = src._activeSelf;
            dst._template = true;
            dst.layer = src.layer;
            dst.tag = src.tag;
            map[src] = dst;
            Transform st = src._transform, dt = dst._transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            if (parent != null) EngineLoop.Reparent(dt, parent);
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                Component copy = EngineLoop.CreateComponent(dst, c.GetType(), false, false);
                if (copy is Behaviour b) b._enabled = ((Behaviour)c)._enabled;
                map[c] = copy;
            }
            foreach (Transform child in st._children)
                if (!child._destroyed) CopyNodes(child._gameObject, dt, map);
            dst._template = false;
            return dst;
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool allFields)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object v = f.GetValue(src);
                if (TryCopy(v, f.FieldType, map, 0, out object copy)) f.SetValue(dst, copy);
            }
        }

        static bool TryCopy(object v, Type type, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = null;
            if (v == null) return true;
            if (v is Object uo)
            {
                copy = map.TryGetValue(uo, out Object m) ? m : uo;
                return true;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) { copy = v; return true; }
            if (depth > 7) return false;
            if (v is Array arr)
            {
                Type et = t.GetElementType();
                Array a = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                    if (TryCopy(arr.GetValue(i), et, map, depth + 1, out object e)) a.SetValue(e, i);
                copy = a;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                    list.Add(TryCopy(item, et, map, depth + 1, out object e) ? e : null);
                copy = list;
                return true;
            }
            // A struct is stored as it stands, so lists, arrays or class objects held in its
            // fields stay shared with the original; Unity's serialization copies the fields of a
            // serializable struct in depth, as it does for classes.
            if (t.IsValueType) { copy = v; return true; }
            if ((t.Attributes & TypeAttributes.Serializable) == 0 || typeof(Delegate).IsAssignableFrom(t) || typeof(IEnumerable).IsAssignableFrom(t)) return false;
            object obj = RuntimeHelpers.GetUninitializedObject(t);
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null) obj = ctor.Invoke(null);
            foreach (FieldInfo f in SerializedFields(t))
                if (TryCopy(f.GetValue(v), f.FieldType, map, depth + 1, out object fv)) f.SetValue(obj, fv);
            copy = obj;
            return true;
        }
    }
}
