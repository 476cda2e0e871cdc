// Stand-in for LitJson (JsonMapper, JsonData): the members the game calls, parsing and writing handed on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace LitJson
{
    internal enum JsonType
    {
        None,
        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }

    /// <summary>
    /// Unlike LitJson's JsonData, this stub has no index by number, no Count and no Add. A parsed
    /// array can only be written back by ToJson, and no member here builds one.
    /// </summary>
    public class JsonData
    {
        private JsonType _type;
        private object _value;
        private Dictionary<string, JsonData> _object;
        private List<string> _keys;
        private List<JsonData> _array;

        public JsonData()
        {
        }

        private JsonData(bool value) { _type = JsonType.Boolean; _value = value; }
        private JsonData(int value) { _type = JsonType.Int; _value = value; }
        private JsonData(long value) { _type = JsonType.Long; _value = value; }
        private JsonData(double value) { _type = JsonType.Double; _value = value; }
        private JsonData(string value) { _type = JsonType.String; _value = value; }

        public JsonData this[string key]
        {
            get
            {
                EnsureObject();
                JsonData data;
                if (!_object.TryGetValue(key, out data)) throw new KeyNotFoundException("The given key '" + key + "' was not present in the JsonData");
                return data;
            }
            set
            {
                EnsureObject();
                if (!_object.ContainsKey(key)) _keys.Add(key);
                _object[key] = value;
            }
        }

        public static implicit operator JsonData(bool value) { return new JsonData(value); }
        public static implicit operator JsonData(int value) { return new JsonData(value); }
        public static implicit operator JsonData(long value) { return new JsonData(value); }
        public static implicit operator JsonData(double value) { return new JsonData(value); }
        public static implicit operator JsonData(string value) { return new JsonData(value); }

        /// <summary>
        /// Only int and string have explicit conversions in this stub, whereas LitJson's JsonData
        /// also converts to bool, long and double.
        /// </summary>
        public static explicit operator int(JsonData data) { return (int)data.Expect(JsonType.Int); }
        public static explicit operator string(JsonData data) { return (string)data.Expect(JsonType.String); }

        private object Expect(JsonType type)
        {
            if (_type != type) throw new InvalidCastException("Instance of JsonData doesn't hold a " + type);
            return _value;
        }

        private void EnsureObject()
        {
            if (_type == JsonType.Object) return;
            if (_type != JsonType.None) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            _type = JsonType.Object;
            _object = new Dictionary<string, JsonData>();
            _keys = new List<string>();
        }

        public string ToJson()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
                {
                    Write(writer);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private void Write(Utf8JsonWriter writer)
        {
            switch (_type)
            {
                case JsonType.Object:
                    writer.WriteStartObject();
                    foreach (string key in _keys)
                    {
                        writer.WritePropertyName(key);
                        JsonData item = _object[key];
                        if (item == null) writer.WriteNullValue();
                        else item.Write(writer);
                    }
                    writer.WriteEndObject();
                    break;
                case JsonType.Array:
                    writer.WriteStartArray();
                    foreach (JsonData item in _array)
                    {
                        if (item == null) writer.WriteNullValue();
                        else item.Write(writer);
                    }
                    writer.WriteEndArray();
                    break;
                case JsonType.String: writer.WriteStringValue((string)_value); break;
                case JsonType.Int: writer.WriteNumberValue((int)_value); break;
                case JsonType.Long: writer.WriteNumberValue((long)_value); break;
                case JsonType.Double: writer.WriteNumberValue((double)_value); break;
                case JsonType.Boolean: writer.WriteBooleanValue((bool)_value); break;
                default: writer.WriteNullValue(); break;
            }
        }

        public override string ToString()
        {
            switch (_type)
            {
                case JsonType.Object: return "JsonData object";
                case JsonType.Array: return "JsonData array";
                case JsonType.None: return "Uninitialized JsonData";
                case JsonType.Double: return ((double)_value).ToString(CultureInfo.InvariantCulture);
                case JsonType.Boolean: return (bool)_value ? "True" : "False";
                default: return _value.ToString();
            }
        }

        internal static JsonData From(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonData obj = new JsonData();
                    obj.EnsureObject();
                    foreach (JsonProperty property in element.EnumerateObject()) obj[property.Name] = From(property.Value);
                    return obj;
                case JsonValueKind.Array:
                    JsonData array = new JsonData();
                    array._type = JsonType.Array;
                    array._array = new List<JsonData>();
                    foreach (JsonElement item in element.EnumerateArray()) array._array.Add(From(item));
                    return array;
                case JsonValueKind.String: return new JsonData(element.GetString());
                case JsonValueKind.Number:
                    int i;
                    long l;
                    if (element.TryGetInt32(out i)) return new JsonData(i);
                    if (element.TryGetInt64(out l)) return new JsonData(l);
                    return new JsonData(element.GetDouble());
                case JsonValueKind.True: return new JsonData(true);
                case JsonValueKind.False: return new JsonData(false);
                default: return null;
            }
        }
    }

    public static class JsonMapper
    {
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Malformed text throws System.Text.Json's JsonException here, not LitJson.JsonException,
        /// so a catch for LitJson's type would not see it.
        /// </summary>
        public static JsonData ToObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return JsonData.From(document.RootElement);
            }
        }

        public static string ToJson(object obj)
        {
            JsonData data = obj as JsonData;
            if (data != null) return data.ToJson();
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), _options);
        }
    }
}
