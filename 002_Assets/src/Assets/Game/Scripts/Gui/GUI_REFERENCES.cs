/*
 * Lets UI code fetch components, colours, strings, floats and ints that were attached to a panel
 * in the inspector, looking them up by string key instead of by field. Each getter runs a linear
 * List.Find for the first pair with an exactly equal key. When none matches it falls back to a
 * default for that type, and nothing is cached.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUI_REFERENCES : MonoBehaviour 
{
    public enum ReferenceType
    { 
        Component = 0,
        Color = 1,
        String = 2,
        Float = 3,
        Int = 4,
    }

    [Serializable]
    public class ComponentPair
    {
        public string key;
        public Component value;
    }

    [Serializable]
    public class ColorPair
    {
        public string key;
        public Color value;
    }

    [Serializable]
    public class StringPair
    {
        public string key;
        public string value;
    }

    [Serializable]
    public class FloatPair
    {
        public string key;
        public float value;
    }

    [Serializable]
    public class IntPair
    {
        public string key;
        public int value;
    }

    /// <summary>
    /// Calling a getter whose list is null throws NullReferenceException.
    /// </summary>
    public List<GUI_REFERENCES.ComponentPair> components;
    public List<GUI_REFERENCES.ColorPair> colors;
    public List<GUI_REFERENCES.StringPair> strings;
    public List<GUI_REFERENCES.FloatPair> floats;
    public List<GUI_REFERENCES.IntPair> ints;

    /// <summary>
    /// The cast throws InvalidCastException when the stored component is not a T, and a missing key
    /// returns null.
    /// </summary>
    public T GetComponentByKey<T>(string key) where T : Component
    {
        ComponentPair pair = components.Find(it => it.key == key);
        return pair != null ? (T)pair.value : null;
    }

    public Component GetComponentByKey(string key)
    {
        ComponentPair pair = components.Find(it => it.key == key);
        return pair != null ? pair.value : null;
    }

    /// <summary>
    /// A missing key yields Color.white, while the string getter yields null and the number getters
    /// 0.
    /// </summary>
    public Color GetColorByKey(string key)
    {
        ColorPair pair = colors.Find(it => it.key == key);
        return pair != null ? pair.value : Color.white;
    }

    public string GetStringByKey(string key)
    {
        StringPair pair = strings.Find(it => it.key == key);
        return pair != null ? pair.value : null;
    }

    public float GetFloatByKey(string key)
    {
        FloatPair pair = floats.Find(it => it.key == key);
        return pair != null ? pair.value :0f;
    }

    public int GetIntByKey(string key)
    {
        IntPair pair = ints.Find(it => it.key == key);
        return pair != null ? pair.value :0;
    }
}
