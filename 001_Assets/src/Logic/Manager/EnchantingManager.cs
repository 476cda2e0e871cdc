/*
 * Answers enchanting queries from the template table and caches each grade's template row after
 * its first lookup. Levels and per-level experience are read from that row's needed-experience
 * array. The cache exists only after Init or Clear has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;

/// <summary>
/// 附魔管理器
/// </summary>
public class EnchantingManager:IManager
{
    /// <summary>
    /// 附魔最大等级
    /// </summary>
    public const int MAX_ENCHANTING_LEVEL = 5;
    /// <summary>
    /// 附魔系数
    /// </summary>
    public const float INCREACE_COEFFICIENT= 0.2f;
    public void Init()
    {
         _enchantingDic = new Dictionary<int, EnchantingTplItem>();
    }
    private static EnchantingManager _instance = new EnchantingManager();
    public static EnchantingManager instance { get { return _instance; } }

    #region 数据

    private Dictionary<int, EnchantingTplItem> _enchantingDic;
    public void Clear()
    {
        _enchantingDic = new Dictionary<int, EnchantingTplItem>();
    }
    #endregion

    #region 接口
    /// <summary>
    /// 得到附魔表
    /// </summary>
    public EnchantingTplItem GetEnchantingTpl(int grade)
    {
        if(!_enchantingDic.ContainsKey(grade))
        {
            // Array.Find returns null when no row matches, and that null is cached and returned as
            // well.
            _enchantingDic.Add(grade,Array.Find<EnchantingTplItem>(TPLManager.instance.enchantingTplItems, item => item.equip_grade == grade));
        }
        return _enchantingDic[grade];
    }
    /// <summary>
    ///  通过经验值得到精炼等级
    /// </summary>
    public int GetEnchantingLevel(int exp,int grade)
    {
        // Entries are per-level costs that are summed into cumulative thresholds, and a zero entry
        // ends the table. Example: costs [10, 20, 30] with exp 35 reach 10 and 30 but not 60,
        // giving level 2.
        int[] items = GetEnchantingTpl(grade).GetNeedEnchantingExp();
        int level = 0;
        int nextExp = 0;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == 0)
                break;
            nextExp += items[i];
            if (exp >= nextExp)
            {
                ++level;
            }
            else
            {
                break;
            }
        }
        return level;
    }
    /// <summary>
    /// 得到当前精炼等级的最大经验值
    /// </summary>
    public int GetCurrentLevelMaxChantingExp(int grade,int level)
    {

        // Returns the single cost at index level, not a cumulative total; level must be below the
        // array length.
        return GetEnchantingTpl(grade).GetNeedEnchantingExp()[level];
    }
    /// <summary>
    /// 获取大于或等于某个值的最小值。（百分比计算）
    /// </summary>
    public int GetNearestInt(int count, float rate)
    {
        if (count == 0)
            return 0;
        // Gives the integer ceiling of count*rate/100 for positive products. Example: count 250
        // and rate 20 give 4999/100 = 49, plus 1 = 50; count 3 and rate 10 give 29/100 = 0, plus 1
        // = 1.
        return ((int)(count * rate - 1) / 100 + 1);
    }
    #endregion

}
