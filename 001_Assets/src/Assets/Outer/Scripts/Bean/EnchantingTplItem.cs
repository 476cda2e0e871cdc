/*
 * Serializable enchanting template whose exp string is parsed once into a per-level array and then
 * cached. GetAllExp and GetMaxEnchantingLevel call the parser first so the cache is filled, then
 * either sum the array or count its leading positive entries. ClearEnchantingData drops both
 * caches so the next call parses again.
 */
using ProtoBuf;
using System;
using UnityEngine;
using System.Text.RegularExpressions;

[Serializable]
public class EnchantingTplItem {
    public int equip_grade;
    public string enchanting_exp;
    public int enchanting_cost;
    public int convert_rate;
    public int diamond_cost;
    private int[] _enchantinExp = null;
    private int _maxEnchantingLevel = 0;

    public int[] GetNeedEnchantingExp() {
        if (_enchantinExp != null && _enchantinExp.Length > 0) {
            return _enchantinExp;
        }
        // For example, "[{1,100},{2,200},{3,0}]" yields [100,200,0]; each pair's first number is a
        // 1-based level index, so it must lie within 1 to the pair count.
        String[] arrExpString = Regex.Split(enchanting_exp.Trim(new char[]{ '[', ']' }), "},{");
        _enchantinExp = new int[arrExpString.Length];
        String[] tempString = new string[2];
        for (int i = 0; i < arrExpString.Length; i++) {
            tempString = arrExpString[i].Trim(new char[] { '{', '}' }).Split(new char[] { ',' });
            _enchantinExp[int.Parse(tempString[0]) - 1] = int.Parse(tempString[1]);
        }
        return _enchantinExp;
    }
    /**
     * 强化到当前最高等级需要消耗的经验
     */
    public int GetAllExp() {
        GetNeedEnchantingExp();
        int allExp = 0;
        for (int i = 0;i < _enchantinExp.Length;i ++) {
            allExp += _enchantinExp[i];
        }
        return allExp;
    }

    public int GetMaxEnchantingLevel() {
        // Zero marks "not counted"; for [100,200,0] the count stops at 2.
        if (_maxEnchantingLevel == 0) {
            GetNeedEnchantingExp();
            for (int i = 0; i < _enchantinExp.Length; i++) {
                if (_enchantinExp[i] > 0) {
                    _maxEnchantingLevel++;
                } else {
                    break;
                }
            }
        }
        return _maxEnchantingLevel;
    }

    public void ClearEnchantingData() {
        _enchantinExp = null;
        _maxEnchantingLevel = 0;
    }
}
