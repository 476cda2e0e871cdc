/*
 * Stores enchanting rows per equip grade. enchanting_exp is a text table of {level,exp} pairs that
 * GetNeedEnchantingExp parses into an array indexed by level - 1 and caches. GetAllExp sums that
 * array and GetMaxEnchantingLevel counts leading levels with positive exp, both parsing first when
 * needed; ClearEnchantingData drops both caches so the next call parses again.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class EnchantingTpl : ScriptableObject
{
    public EnchantingTplItem[] tpls;
}


[Serializable]
public class EnchantingTplItem
{
    public int equip_grade;
    public string enchanting_exp;
    public int enchanting_cost;
    public int convert_rate;
    public int diamond_cost;
    int[] _enchantinExp;
    int _maxEnchantingLevel = 0;

    public int[] GetNeedEnchantingExp ()
    {
        // 防止重复计算
        if (_enchantinExp != null && _enchantinExp.Length > 0)
        {
            return _enchantinExp;
        }
        // Example: "[{1,10},{2,25}]" trims to "{1,10},{2,25}" and splits into "{1,10" and "2,25}",
        // giving [10, 25]. The array is sized by pair count, so levels must run from 1 to that
        // count; a higher level throws and a skipped level stays 0.
        string[] levelExpPair = Regex.Split(enchanting_exp.Trim(new char[] { '[', ']' }), "},{");
        _enchantinExp = new int[levelExpPair.Length];
        string[] LevelExp = new string[2];
        for (int i = 0; i < levelExpPair.Length; i++)
        {
            LevelExp = levelExpPair[i].Trim(new char[] { '{', '}' }).Split(new char[] { ',' });
            _enchantinExp[int.Parse(LevelExp[0]) - 1] = int.Parse(LevelExp[1]);
        }

        return _enchantinExp;
    }

    public int GetAllExp ()
    {
        GetNeedEnchantingExp();
        int _allExp = 0;

        for (int i = 0; i < _enchantinExp.Length; i++)
        {
            _allExp += _enchantinExp[i];
        }

        return _allExp;
    }

    public int GetMaxEnchantingLevel ()
    {
        // 0 means not yet counted, so a table whose level 1 has no positive exp is scanned again
        // on each call.
        if (_maxEnchantingLevel == 0)
        {
            GetNeedEnchantingExp();
            // Counting stops at the first level with zero exp, so later levels after a gap are
            // never counted.
            for (int i = 0; i < _enchantinExp.Length; i++)
            {
                if (_enchantinExp[i] > 0)
                {
                    _maxEnchantingLevel ++;
                }
                else
                {
                    break;
                }

            }
        }

        return _maxEnchantingLevel;
    }

    public void ClearEnchantingData ()
    {
        _enchantinExp = null;
        _maxEnchantingLevel = 0;

    }


}
