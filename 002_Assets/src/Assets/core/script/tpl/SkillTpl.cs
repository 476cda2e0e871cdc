/*
 * Stores skill rows and builds level-dependent text from them. ReturnDetailDesc parses
 * base_display and display_bylv once into cached int arrays, then fills each '#' in detail_desc in
 * order with base + level × perLevel / 100. ReturnSkillPropertyAdd parses skill_property_add on
 * every call and returns the first entry as-is plus a level-scaled value, or {"0"} when the data
 * is missing or too short.
 */
using UnityEngine;
using System;

public class SkillTpl : ScriptableObject
{
    public SkillTplItem[] tpls;
}


[Serializable]
public class SkillTplItem
{
    public int id;
    public int hero_id;
    public int positon;
    public int base_lvup_coin;
    public int coin_bylv;
    public string base_display;
    public string display_bylv;
    public string name;
    public string desc;
    public string detail_desc;
    public int icon;
    public string hurt;
    public string skill_property_add;

    int[] _base_display;
    int[] _display_bylv;

    int[] _skill_property_add;

    public string ReturnDetailDesc(int skillLevel)
    {
        // Both arrays are filled together but checked only through _base_display, and later edits
        // to either string are not seen.
        if (_base_display == null)
        {
            string[] base_displayArry = base_display.Trim(new char[] { '[', ']' }).Split(new char[] { ',' });
            _base_display = new int[base_displayArry.Length];
            for (int i = 0; i < base_displayArry.Length; i++)
            {
                _base_display[i] = int.Parse(base_displayArry[i]);
            }
            base_displayArry = display_bylv.Trim(new char[] { '[', ']' }).Split(new char[] { ',' });
            _display_bylv = new int[base_displayArry.Length];
            for (int i = 0; i < base_displayArry.Length; i++)
            {
                _display_bylv[i] = int.Parse(base_displayArry[i]);
            }
        }

        // Splitting on '#' yields one more piece than there are markers, so the loop runs once per
        // marker, and marker i needs index i in both arrays.
        int needReplaceNum = detail_desc.Split('#').Length;

        string result = detail_desc;

        System.Text.RegularExpressions.Regex rep = new System.Text.RegularExpressions.Regex("#");
        //需要替换的个数
        for (int i = 0; i < needReplaceNum - 1; i++)
        {
            // Example: base_display "[10,20]", display_bylv "[50,100]", level 3 and "Deals # and
            // #" give 10 + 3 × 0.5 = 11.5, then 20 + 3 × 1 = 23. The count of 1 replaces only the
            // leftmost '#' still left.
            result = rep.Replace(result, (_base_display[i] + skillLevel * (_display_bylv[i] / 100f)).ToString(), 1);
        }

        return result;
    }

    public string[] ReturnSkillPropertyAdd(int skillLevel)
    {
        if (string.IsNullOrEmpty(skill_property_add))
        {
            return new[] { "0" };
        }

        string[] _skill_property_addString = skill_property_add.Trim(new char[] { '[', ']' }).Split(new char[] { ',' });
        // An empty list "[]" trims to "" and splits into one empty string, which int.Parse would
        // reject.
        if (_skill_property_addString.Length == 1 && string.IsNullOrEmpty(_skill_property_addString[0]))
        {
            return new[] { "0" };
        }

        _skill_property_add = new int[_skill_property_addString.Length];
        for (int i = 0; i < _skill_property_addString.Length; i++)
        {
            _skill_property_add[i] = int.Parse(_skill_property_addString[i]);
        }

        // A single value has no base to scale, so it also returns {"0"}.
        if(_skill_property_addString.Length < 2)
        {
            return new[] { "0" };
        }

        string[] value = new string[2];
        value[0] = _skill_property_addString[0];
        if(skillLevel != 0)
        {
            // Index 1 is the base and index 2 the step per level, or 0 when absent: "[5,100,20]"
            // at level 3 gives {"5", "160"}.
            value[1] = (_skill_property_add[1] + skillLevel * (_skill_property_add.Length > 2 ? _skill_property_add[2] : 0)).ToString();
        }
        else
        {
            // At level 0 the value is "0", not the base at index 1.
            value[1] = "0";
        }
        return value;
    }
}
