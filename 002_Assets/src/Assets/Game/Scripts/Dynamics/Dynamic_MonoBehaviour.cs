/*
 * Serves typed configuration values by string key from key/value arrays filled in the inspector,
 * one array per value type. Every getter works the same way. On the first request for a key it
 * scans its array for the first entry with that exact key. It then stores the found value, or a
 * type default, in a private dictionary and answers every later request for that key from there.
 * Because of that cache, edits to an array after a key's first lookup are not seen for that key,
 * and a missing key keeps returning its default. Keys must not be null, since the dictionary
 * lookups throw ArgumentNullException on null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Dynamic_MonoBehaviour : MonoBehaviour
{
    public TextAsset       atlasFile;
    public string        family;
    public string        key;
    /// <summary>
    /// Single-value entries. Matching uses case-sensitive ordinal string equality, and when keys
    /// are duplicated only the first entry counts.
    /// </summary>
    public Dynamic_Enum[]                       enums;
    public Dynamic_Boolean[]                    bools;
    public Dynamic_Int[]                        ints;
    public Dynamic_Float[]                      floats;
    public Dynamic_Vector2[]                    vector2s;
    public Dynamic_Vector3[]                    vector3s;
    public Dynamic_Color[]                      colors;
    public Dynamic_String[]                     strings;
    public Dynamic_LegalTargetType[]            legalTargetType;

    /// <summary>
    /// Array-valued entries. The getters hand back the stored array itself, so writing into a
    /// returned array changes what every later caller for that key sees.
    /// </summary>
    public Dynamic_Enums[]                      enumss;
    public Dynamic_Ints[]                       intss;
    public Dynamic_Floats[]                     floatss;
    public Dynamic_HeroPropertyDatas[]          heroPropertyDatas;
    public Dynamic_HealthDamages[]              healthDamages;
    public Dynamic_TypeDamageExts[]             typeDamageExts;
    public Dynamic_DistanceDamages[]            distanceDamages;

    /// <summary>
    /// Lazy caches, one per single-value getter. A key is added on its first lookup whether or not
    /// an entry was found, and enum values are kept as ints.
    /// </summary>
    private Dictionary<string, int>             _enums = new Dictionary<string, int>();
    private Dictionary<string, bool>            _bools = new Dictionary<string, bool>();
    private Dictionary<string, int>             _ints = new Dictionary<string, int>();
    private Dictionary<string, float>           _floats = new Dictionary<string, float>();
    private Dictionary<string, Vector2>         _vector2s = new Dictionary<string, Vector2>();
    private Dictionary<string, Vector3>         _vector3s = new Dictionary<string, Vector3>();
    private Dictionary<string, Color>           _colors = new Dictionary<string, Color>();
    private Dictionary<string, string>          _strings = new Dictionary<string, string>();
    private Dictionary<string, LegalTargetType> _ltts = new Dictionary<string, LegalTargetType>();

    /// <summary>
    /// Caches for the array getters. A missing key maps to a zero-length array that is created once
    /// for that key and then reused.
    /// </summary>
    private Dictionary<string, int[]>              _enumss = new Dictionary<string, int[]>();
    private Dictionary<string, int[]>              _intss = new Dictionary<string, int[]>();
    private Dictionary<string, float[]>            _floatss = new Dictionary<string, float[]>();
    private Dictionary<string, HeroPropertyData[]> _hpdss = new Dictionary<string, HeroPropertyData[]>();
    private Dictionary<string, HealthDamage[]>     _hdss = new Dictionary<string, HealthDamage[]>();
    private Dictionary<string, TypeDamageExt[]>    _tdess = new Dictionary<string, TypeDamageExt[]>();
    private Dictionary<string, DistanceDamage[]>   _ddss = new Dictionary<string, DistanceDamage[]>();

    /// <summary>
    /// Returns an enum entry's value as its underlying int and caches 0 for a key with no entry.
    /// Array.Find throws ArgumentNullException when the enums array is null.
    /// </summary>
    public int GetEnum(string key)
    {
        if (_enums.ContainsKey(key) == false)
        {
            Dynamic_Enum it = Array.Find(enums, delegate(Dynamic_Enum it0) { return it0.key == key; });
            _enums.Add(key, it == null ? 0 : it.value);
        }
        return _enums[key];
    }

    /// <summary>
    /// Missing keys read as false, so to a caller an absent flag looks the same as one set to
    /// false.
    /// </summary>
    public bool GetBool(string key)
    {
        if (_bools.ContainsKey(key) == false)
        {
            Dynamic_Boolean it = Array.Find(bools, delegate(Dynamic_Boolean it0) { return it0.key == key; });
            _bools.Add(key, it == null ? false : it.value);
        }
        return _bools[key];
    }

    /// <summary>
    /// With ints holding the entry {key "hp", value 5}, GetInt("hp") scans once and caches 5, and
    /// every later call is a dictionary hit; GetInt("mp") caches and returns 0.
    /// </summary>
    public int GetInt(string key)
    {
        if (_ints.ContainsKey(key) == false)
        {
            Dynamic_Int it = Array.Find(ints, delegate(Dynamic_Int it0) { return it0.key == key; });
            _ints.Add(key, it == null ? 0 : it.value);
        }
        return _ints[key];
    }

    /// <summary>
    /// Missing keys give 0f.
    /// </summary>
    public float GetFloat(string key)
    {
        if (_floats.ContainsKey(key) == false)
        {
            Dynamic_Float it = Array.Find(floats, delegate(Dynamic_Float it0) { return it0.key == key; });
            _floats.Add(key, it == null ? 0f : it.value);
        }
        return _floats[key];
    }

    /// <summary>
    /// Missing keys give Vector2.zero.
    /// </summary>
    public Vector2 GetVector2(string key)
    {
        if (_vector2s.ContainsKey(key) == false)
        {
            Dynamic_Vector2 it = Array.Find(vector2s, delegate(Dynamic_Vector2 it0) { return it0.key == key; });
            _vector2s.Add(key, it == null ? Vector2.zero : it.value);
        }
        return _vector2s[key];
    }

    /// <summary>
    /// Missing keys give Vector3.zero.
    /// </summary>
    public Vector3 GetVector3(string key)
    {
        if (_vector3s.ContainsKey(key) == false)
        {
            Dynamic_Vector3 it = Array.Find(vector3s, delegate(Dynamic_Vector3 it0) { return it0.key == key; });
            _vector3s.Add(key, it == null ? Vector3.zero : it.value);
        }
        return _vector3s[key];
    }

    /// <summary>
    /// Unlike the numeric getters, a missing colour defaults to Color.white rather than to all-zero
    /// black.
    /// </summary>
    public Color GetColor(string key)
    {
        if (_colors.ContainsKey(key) == false)
        {
            Dynamic_Color it = Array.Find(colors, delegate(Dynamic_Color it0) { return it0.key == key; });
            _colors.Add(key, it == null ? Color.white : it.value);
        }
        return _colors[key];
    }

    /// <summary>
    /// A missing key yields string.Empty rather than null, but an entry whose value is null still
    /// yields null.
    /// </summary>
    public string GetString(string key)
    {
        if (_strings.ContainsKey(key) == false)
        {
            Dynamic_String it = Array.Find(strings, delegate(Dynamic_String it0) { return it0.key == key; });
            _strings.Add(key, it == null ? string.Empty : it.value);
        }
        return _strings[key];
    }

    /// <summary>
    /// A missing key caches a new LegalTargetType(), built once for that key.
    /// </summary>
    public LegalTargetType GetLegalTargetType(string key)
    {
        if (_ltts.ContainsKey(key) == false)
        {
            Dynamic_LegalTargetType it = Array.Find(legalTargetType, delegate(Dynamic_LegalTargetType it0) { return it0.key == key; });
            _ltts.Add(key, it == null ? new LegalTargetType() : it.value);
        }
        return _ltts[key];
    }

    /// <summary>
    /// Enum lists are stored as int arrays. A missing key gives an empty array, never null, but an
    /// entry whose value is null gives null.
    /// </summary>
    public int[] GetEnums(string key)
    {
        if (_enumss.ContainsKey(key) == false)
        {
            Dynamic_Enums it = Array.Find(enumss, delegate(Dynamic_Enums it0) { return it0.key == key; });
            _enumss.Add(key, it == null ? new int[0] : it.value);
        }
        return _enumss[key];
    }

    /// <summary>
    /// Same lookup and caching as GetEnums, over the intss array.
    /// </summary>
    public int[] GetInts(string key)
    {
        if (_intss.ContainsKey(key) == false)
        {
            Dynamic_Ints it = Array.Find(intss, delegate(Dynamic_Ints it0) { return it0.key == key; });
            _intss.Add(key, it == null ? new int[0] : it.value);
        }
        return _intss[key];
    }

    /// <summary>
    /// Missing keys give an empty float array.
    /// </summary>
    public float[] GetFloats(string key)
    {
        if (_floatss.ContainsKey(key) == false)
        {
            Dynamic_Floats it = Array.Find(floatss, delegate(Dynamic_Floats it0) { return it0.key == key; });
            _floatss.Add(key, it == null ? new float[0] : it.value);
        }
        return _floatss[key];
    }

    /// <summary>
    /// Missing keys give an empty array, cached per key.
    /// </summary>
    public HeroPropertyData[] GetHeroPropertyDatas(string key)
    {
        if (_hpdss.ContainsKey(key) == false)
        {
            Dynamic_HeroPropertyDatas it = Array.Find(heroPropertyDatas, delegate(Dynamic_HeroPropertyDatas it0) { return it0.key == key; });
            _hpdss.Add(key, it == null ? new HeroPropertyData[0] : it.value);
        }
        return _hpdss[key];
    }

    /// <summary>
    /// Missing keys give an empty array, cached per key.
    /// </summary>
    public HealthDamage[] GetHealthDamages(string key)
    {
        if (_hdss.ContainsKey(key) == false)
        {
            Dynamic_HealthDamages it = Array.Find(healthDamages, delegate(Dynamic_HealthDamages it0) { return it0.key == key; });
            _hdss.Add(key, it == null ? new HealthDamage[0] : it.value);
        }
        return _hdss[key];
    }

    /// <summary>
    /// Missing keys give an empty array, cached per key.
    /// </summary>
    public TypeDamageExt[] GetTypeDamageExts(string key)
    {
        if (_tdess.ContainsKey(key) == false)
        {
            Dynamic_TypeDamageExts it = Array.Find(typeDamageExts, delegate(Dynamic_TypeDamageExts it0) { return it0.key == key; });
            _tdess.Add(key, it == null ? new TypeDamageExt[0] : it.value);
        }
        return _tdess[key];
    }

    /// <summary>
    /// Missing keys give an empty array, cached per key.
    /// </summary>
    public DistanceDamage[] GetDistanceDamages(string key)
    {
        if (_ddss.ContainsKey(key) == false)
        {
            Dynamic_DistanceDamages it = Array.Find(distanceDamages, delegate(Dynamic_DistanceDamages it0) { return it0.key == key; });
            _ddss.Add(key, it == null ? new DistanceDamage[0] : it.value);
        }
        return _ddss[key];
    }
}

/// <summary>
/// Serializable key/value pair types filled in the inspector. Each getter above searches one array
/// of these by key.
/// </summary>
[Serializable]
public class Dynamic_Enum
{
    public string key;
    public int value;
}

[Serializable]
public class Dynamic_Boolean
{
    public string key;
    public bool value;
}

[Serializable]
public class Dynamic_Int
{
    public string key;
    public int value;
}

[Serializable]
public class Dynamic_Float
{
    public string key;
    public float value;
}

[Serializable]
public class Dynamic_Vector2
{
    public string key;
    public Vector2 value;
}

[Serializable]
public class Dynamic_Vector3
{
    public string key;
    public Vector3 value;
}

[Serializable]
public class Dynamic_Color
{
    public string key;
    public Color value;
}

[Serializable]
public class Dynamic_String
{
    public string key;
    public string value;
}

[Serializable]
public class Dynamic_LegalTargetType
{
    public string key;
    public LegalTargetType value;
}

/// <summary>
/// Array-valued pairs. Dynamic_Enums and Dynamic_Ints have the same shape and differ only in which
/// getter reads them.
/// </summary>
[Serializable]
public class Dynamic_Enums
{
    public string key;
    public int[] value;
}

[Serializable]
public class Dynamic_Ints
{
    public string key;
    public int[] value;
}

[Serializable]
public class Dynamic_Floats
{
    public string key;
    public float[] value;
}

[Serializable]
public class Dynamic_HeroPropertyDatas
{
    public string key;
    public HeroPropertyData[] value;
}

[Serializable]
public class Dynamic_HealthDamages
{
    public string key;
    public HealthDamage[] value;
}

[Serializable]
public class Dynamic_TypeDamageExts
{
    public string key;
    public TypeDamageExt[] value;
}

[Serializable]
public class Dynamic_DistanceDamages
{
    public string key;
    public DistanceDamage[] value;
}
