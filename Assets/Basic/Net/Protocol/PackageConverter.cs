/*
 * Encodes objects into package bodies and decodes them back by reflection. ObjectToPackage and
 * PackageToObject send a top-level composite through its fields and any other type through a
 * single value. _Write and _Read then recurse by field type, and arrays, lists, structs and nested
 * classes come back into them. Both directions take field lists from GetFields, cached per type,
 * so they walk the same order; adding, removing or reordering a public field of a message class
 * changes its layout on the wire. When the buffer runs out while reading, each remaining value
 * falls back to _Default.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using Basic.Net.Sockets;

namespace Basic.Net.Protocol
{
    // Body encoding (big-endian, see Basic.Net.Sockets.PackageOut for the package frame):
    //   byte/sbyte/bool 1 byte; short/ushort 2; int/uint/float 4; long/ulong/double 8; enum as its underlying type;
    //   string: int32 UTF-8 byte count (-1 = null) + bytes;
    //   array / List<T>: int32 count (-1 = null) + elements;
    //   class (nested or element): 1 byte presence flag (0 = null) + its public instance fields;
    //   struct, and the top-level object of a body: its public instance fields without a flag.
    //   Fields go base class first, each class in declaration order.
    //   A body that ends early leaves the remaining fields at defaults (strings "", arrays/lists empty,
    //   nested classes new), so an empty body decodes to a default reply.
    public static class PackageConverter
    {
        /// <summary>
        /// The field list of each type is computed once and then shared by encoding and decoding,
        /// from any thread.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, FieldInfo[]> _fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        public static void ObjectToPackage(object data, ByteBuffer buffer)
        {
            // A null top-level object writes nothing, which differs from a nested null: that one
            // writes a 0 flag.
            if (data == null) return;
            var type = data.GetType();
            if (_IsComposite(type)) _WriteFields(data, type, buffer);
            else _Write(data, type, buffer);
        }

        public static T PackageToObject<T>(ByteBuffer buffer)
        {
            return (T)PackageToObject(typeof(T), buffer);
        }

        public static object PackageToObject(Type type, ByteBuffer buffer)
        {
            if (type == null) return null;
            if (_IsComposite(type)) return _ReadFields(type, buffer);
            return _Read(type, buffer);
        }

        public static FieldInfo[] GetFields(Type type)
        {
            return _fields.GetOrAdd(type, t =>
            {
                var chain = new List<Type>();
                // Walks from the type up to its bases and inserts each at the front, so for B : A
                // the chain is [A, B] and A's fields come first; object and ValueType end the
                // walk.
                for (var c = t; c != null && c != typeof(object) && c != typeof(ValueType); c = c.BaseType) chain.Insert(0, c);
                var list = new List<FieldInfo>();
                foreach (var c in chain)
                {
                    var fs = c.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    // Reflection does not guarantee field order, so the fields are sorted by
                    // metadata token to get a stable order.
                    Array.Sort(fs, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
                    // readonly and const fields are left out, so they are neither written nor
                    // read.
                    foreach (var f in fs) if (!f.IsInitOnly && !f.IsLiteral) list.Add(f);
                }
                return list.ToArray();
            });
        }

        private static bool _IsComposite(Type t)
        {
            // Anything that is not a primitive, enum, string, array or List<> is written and read
            // field by field, including structs and classes.
            return !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !t.IsArray && !_IsList(t);
        }

        private static bool _IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static void _WriteFields(object obj, Type type, ByteBuffer b)
        {
            foreach (var f in GetFields(type)) _Write(f.GetValue(obj), f.FieldType, b);
        }

        private static void _Write(object v, Type t, ByteBuffer b)
        {
            // An enum is written as its underlying type, so an enum backed by byte takes 1 byte.
            if (t.IsEnum) t = Enum.GetUnderlyingType(t);
            if (t == typeof(int)) b.WriteInt(Convert.ToInt32(v));
            else if (t == typeof(long)) b.WriteLong(Convert.ToInt64(v));
            else if (t == typeof(short)) b.WriteShort(Convert.ToInt16(v));
            else if (t == typeof(byte)) b.WriteByte(Convert.ToByte(v));
            else if (t == typeof(bool)) b.WriteBool(Convert.ToBoolean(v));
            else if (t == typeof(string)) b.WriteString((string)v);
            else if (t == typeof(ushort)) b.WriteULong(Convert.ToUInt16(v), 2);
            else if (t == typeof(uint)) b.WriteULong(Convert.ToUInt32(v), 4);
            else if (t == typeof(ulong)) b.WriteULong(Convert.ToUInt64(v), 8);
            else if (t == typeof(sbyte)) b.WriteByte((byte)Convert.ToSByte(v));
            else if (t == typeof(float)) b.WriteFloat(Convert.ToSingle(v));
            else if (t == typeof(double)) b.WriteDouble(Convert.ToDouble(v));
            else if (t == typeof(char)) b.WriteULong(Convert.ToChar(v), 2);
            else if (t.IsArray || _IsList(t))
            {
                var list = v as IList;
                // A null array or list writes -1, which _Read turns back into null.
                if (list == null) { b.WriteInt(-1); return; }
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                b.WriteInt(list.Count);
                foreach (var item in list) _Write(item, et, b);
            }
            else if (t.IsValueType) _WriteFields(v, t, b);
            else if (t == typeof(object) || t.IsInterface || t.IsAbstract)
                throw new NotSupportedException("PackageConverter: cannot encode a field of type " + t);
            else
            {
                // The flag is written first, so the reader can tell null from an object whose
                // fields are all default.
                b.WriteBool(v != null);
                if (v != null) _WriteFields(v, t, b);
            }
        }

        private static object _ReadFields(Type type, ByteBuffer b)
        {
            // Activator.CreateInstance needs a public parameterless constructor on every class
            // that is decoded.
            var obj = Activator.CreateInstance(type);
            foreach (var f in GetFields(type)) f.SetValue(obj, _Read(f.FieldType, b));
            return obj;
        }

        private static object _Default(Type t, int depth)
        {
            if (t.IsEnum || t.IsPrimitive) return Activator.CreateInstance(t);
            if (t == typeof(string)) return string.Empty;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (_IsList(t)) return Activator.CreateInstance(t);
            // The depth limit stops types that contain themselves: for class Node { public Node
            // next; } it builds four nested Nodes and leaves the fifth null. A class with no
            // parameterless constructor also defaults to null.
            if (depth > 3 || t.IsInterface || t.IsAbstract || (!t.IsValueType && t.GetConstructor(Type.EmptyTypes) == null)) return null;
            var obj = Activator.CreateInstance(t);
            foreach (var f in GetFields(t)) f.SetValue(obj, _Default(f.FieldType, depth + 1));
            return obj;
        }

        private static object _Read(Type t, ByteBuffer b)
        {
            // The check runs before every value, array and list elements included, so when a list
            // says 3 elements but the body ends after one, the other two are defaults.
            if (b.available <= 0) return _Default(t, 0);
            // The underlying value is read first and then boxed as the enum type.
            if (t.IsEnum) return Enum.ToObject(t, _Read(Enum.GetUnderlyingType(t), b));
            if (t == typeof(int)) return b.ReadInt();
            if (t == typeof(long)) return b.ReadLong();
            if (t == typeof(short)) return b.ReadShort();
            if (t == typeof(byte)) return b.ReadByte();
            if (t == typeof(bool)) return b.ReadBool();
            if (t == typeof(string)) return b.ReadString();
            if (t == typeof(ushort)) return (ushort)b.ReadULong(2);
            if (t == typeof(uint)) return (uint)b.ReadULong(4);
            if (t == typeof(ulong)) return b.ReadULong(8);
            if (t == typeof(sbyte)) return (sbyte)b.ReadByte();
            if (t == typeof(float)) return b.ReadFloat();
            if (t == typeof(double)) return b.ReadDouble();
            if (t == typeof(char)) return (char)b.ReadULong(2);
            if (t.IsArray)
            {
                int n = b.ReadInt();
                // A count of -1 gives null, not an empty array, so null and empty stay distinct
                // through a round trip.
                if (n < 0) return null;
                var et = t.GetElementType();
                var arr = Array.CreateInstance(et, n);
                for (int i = 0; i < n; ++i) arr.SetValue(_Read(et, b), i);
                return arr;
            }
            if (_IsList(t))
            {
                int n = b.ReadInt();
                if (n < 0) return null;
                var et = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < n; ++i) list.Add(_Read(et, b));
                return list;
            }
            // A struct is read field by field with no flag, matching _Write.
            if (t.IsValueType) return _ReadFields(t, b);
            if (t == typeof(object) || t.IsInterface || t.IsAbstract)
                throw new NotSupportedException("PackageConverter: cannot decode a field of type " + t);
            // A 0 flag gives null; any other flag decodes the class's fields.
            return b.ReadBool() ? _ReadFields(t, b) : null;
        }
    }
}
