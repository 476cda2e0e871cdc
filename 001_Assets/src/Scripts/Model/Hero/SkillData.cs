/*
 * Works out the stat bonuses a hero skill grants and serves its template text and upgrade cost.
 * The skill is identified by SkillDynamicData: hero id and slot select the template, and level
 * selects the per-level values. Assigning a different dynamicData object zeroes every stat. Each
 * stat is then rebuilt from the template's property pair at that level, an attribute code plus a
 * raw value. If the code is a primary attribute, derived stats are then calculated by the hero's
 * type. The public stat getters scale the stored raw values by 0.01 and round up, except
 * addSkillLevel, which is returned unscaled. The remaining classes are plain data holders for
 * drops and for per-frame hero HP/MP records.
 */
using System;
using System.Collections.Generic;

//英雄属性
public class SkillData
{
    //动态数据
    private SkillDynamicData _dynamicData;

    //基础数据
    private int _strength;                        //力量
    /// <summary>
    /// Raw stat values, kept in hundredths. Example: a raw 150 reads as CeilToInt(1.5) = 2 through
    /// its getter, and a raw 50 reads as 1.
    /// </summary>
    private int _intelligence;                    //智力
    private int _agility;                         //敏捷
    private int _maxhealth;                       //生命值
    private int _attack;                          //物理攻击
    private int _magic;                           //魔法攻击
    private int _defense;                         //物理防御
    private int _anti_magic;                      //魔法防御
    private int _phy_crit;                        //物暴
    private int _magic_crit;                      //魔暴
    private int _hpspeed;                         //生命恢复速度
    private int _mpspeed;                         //魔法恢复速度
    private int _phy_pen;                         //物穿
    private int _magic_pen;                       //魔穿
    private int _vampire;                         //物理吸血
    private int _cure;                            //魔法吸血
    private int _dodge;                           //闪避   
    private int _energy_cost_dec;                 //技能消耗降低
    private int _addSkillLevel;                   //增加技能等级

    public SkillData() { }

    public SkillDynamicData dynamicData
    {
        get
        {
            return _dynamicData;
        }
        set
        {
            // Only a different reference triggers a rebuild; changing level on the same instance
            // leaves the stats as they were.
            if (_dynamicData != value)
            {
                _dynamicData = value;
                _ResetBaseData();
            }
        }
    }

    /// <summary>
    /// The template is looked up anew on each access from heroID and position, so dynamicData must
    /// be set first.
    /// </summary>
    public SkillTplItem tpl { get { return HeroManager.instance.GetSkillTpl(_dynamicData.heroID, _dynamicData.position); } }

    public string name { get { return tpl.name; } }

    public string desc { get { return tpl.desc; } }

    public string icon { get { return tpl.icon.ToString(); } }

    /// <summary>
    /// Upgrade cost is the base cost plus a per-level cost times the current level. Example: base
    /// 100, per-level 20 and level 3 give 160.
    /// </summary>
    public int costOfUpSkill { get { return tpl.base_lvup_coin + tpl.coin_bylv * _dynamicData.level; } }

    public string detailDesc { get { return tpl.ReturnDetailDesc(_dynamicData.level); } }

    public string hurt { get { return tpl.hurt; } }

    /// <summary>
    /// A string pair for the current level, read by _ResetBaseData: element 0 is the attribute code
    /// and element 1 the raw value.
    /// </summary>
    public string[] skill_property_add { get { return tpl.ReturnSkillPropertyAdd(_dynamicData.level); } }

    /// <summary>
    /// 力量
    /// </summary>
    public int strength { get { return UnityEngine.Mathf.CeilToInt(_strength * 0.01f); } }

    /// <summary>
    /// 智力
    /// </summary>
    public int intelligence { get { return UnityEngine.Mathf.CeilToInt(_intelligence * 0.01f); } }

    /// <summary>
    /// 敏捷
    /// </summary>
    public int agility { get { return UnityEngine.Mathf.CeilToInt(_agility * 0.01f); } }

    /// <summary>
    /// 生命值
    /// </summary>
    public int maxhealth { get { return UnityEngine.Mathf.CeilToInt(_maxhealth * 0.01f); } }

    /// <summary>
    /// 物理攻击
    /// </summary>
    public int attack { get { return UnityEngine.Mathf.CeilToInt(_attack * 0.01f); } }

    /// <summary>
    /// 魔法攻击
    /// </summary>
    public int magic { get { return UnityEngine.Mathf.CeilToInt(_magic * 0.01f); } }

    /// <summary>
    /// 物理防御
    /// </summary>
    public int defense { get { return UnityEngine.Mathf.CeilToInt(_defense * 0.01f); } }

    /// <summary>
    /// 魔法防御
    /// </summary>
    public int anti_magic { get { return UnityEngine.Mathf.CeilToInt(_anti_magic * 0.01f); } }

    /// <summary>
    /// 物暴
    /// </summary>
    public int phy_crit { get { return UnityEngine.Mathf.CeilToInt(_phy_crit * 0.01f); } }

    /// <summary>
    /// 魔暴
    /// </summary>
    public int magic_crit { get { return UnityEngine.Mathf.CeilToInt(_magic_crit * 0.01f); } }

    /// <summary>
    /// 生命恢复速度
    /// </summary>
    public int hpspeed { get { return UnityEngine.Mathf.CeilToInt(_hpspeed * 0.01f); } }

    /// <summary>
    /// 魔法恢复速度
    /// </summary>
    public int mpspeed { get { return UnityEngine.Mathf.CeilToInt(_mpspeed * 0.01f); } }

    /// <summary>
    /// 物穿
    /// </summary>
    public int phy_pen { get { return UnityEngine.Mathf.CeilToInt(_phy_pen * 0.01f); } }

    /// <summary>
    /// 魔穿
    /// </summary>
    public int magic_pen { get { return UnityEngine.Mathf.CeilToInt(_magic_pen * 0.01f); } }

    /// <summary>
    /// 物理吸血
    /// </summary>
    public int vampire { get { return UnityEngine.Mathf.CeilToInt(_vampire * 0.01f); } }

    /// <summary>
    /// 魔法吸血
    /// </summary>
    public int cure { get { return UnityEngine.Mathf.CeilToInt(_cure * 0.01f); } }

    /// <summary>
    /// 闪避
    /// </summary>
    public int dodge { get { return UnityEngine.Mathf.CeilToInt(_dodge * 0.01f); } }

    /// <summary>
    /// 技能消耗降低
    /// </summary>
    public int energy_cost_dec { get { return UnityEngine.Mathf.CeilToInt(_energy_cost_dec * 0.01f); } }

    /// <summary>
    /// 增加技能等级
    /// </summary>
    public int addSkillLevel { get { return UnityEngine.Mathf.CeilToInt(_addSkillLevel); } }

    /// <summary>
    /// Rebuilds every stat for the current level. Everything is zeroed first so that a previous
    /// level's bonus does not remain. A single code sets one field, and the derived formulas then
    /// spread a primary attribute into other stats.
    /// </summary>
    private void _ResetBaseData()
    {
        _strength = _intelligence = _agility = _maxhealth = _attack = _magic = _defense = _anti_magic = 0;
        _phy_crit = _magic_crit = _hpspeed = _mpspeed = _phy_pen = _magic_pen = 0;
        _vampire = _cure = _dodge = _energy_cost_dec = _addSkillLevel = 0;
        string[] arr = skill_property_add;
        // An empty code leaves every stat at zero.
        if (!string.IsNullOrEmpty(arr[0]))
        {
            // int.Parse throws a FormatException on text that is not an integer, in either
            // element.
            switch (int.Parse(arr[0]))
            {
                //根据不同属性类型，重新设置
                case 5:     //敏捷
                    _agility = int.Parse(arr[1]);
                    break;
                case 10:    //魔法防御
                    _anti_magic = int.Parse(arr[1]);
                    break;
                case 7:     //物理攻击
                    _attack = int.Parse(arr[1]);
                    break;
                case 18:    //魔法吸血
                    _cure = int.Parse(arr[1]);
                    break;
                case 9:     //物理防御
                    _defense = int.Parse(arr[1]);
                    break;
                case 19:    //闪避
                    _dodge = int.Parse(arr[1]);
                    break;
                case 20:    //技能消耗降低
                    _energy_cost_dec = int.Parse(arr[1]);
                    break;
                case 13:    //生命恢复速度
                    _hpspeed = int.Parse(arr[1]);
                    break;
                case 4:     //智力
                    _intelligence = int.Parse(arr[1]);
                    break;
                case 8:     //魔法攻击
                    _magic = int.Parse(arr[1]);
                    break;
                case 12:    //魔暴
                    _magic_crit = int.Parse(arr[1]);
                    break;
                case 16:    //魔穿
                    _magic_pen = int.Parse(arr[1]);
                    break;
                case 6:     //生命值
                    _maxhealth = int.Parse(arr[1]);
                    break;
                case 14:    //魔法恢复速度
                    _mpspeed = int.Parse(arr[1]);
                    break;
                case 11:    //物暴
                    _phy_crit = int.Parse(arr[1]);
                    break;
                case 15:    //物穿
                    _phy_pen = int.Parse(arr[1]);
                    break;
                case 3:     //力量
                    _strength = int.Parse(arr[1]);
                    break;
                case 17:    //物理吸血
                    _vampire = int.Parse(arr[1]);
                    break;
                // Unknown codes leave all stats at zero.
                default:
                    break;
            }
            // Only strength, intelligence or agility bonuses feed the derived formulas; other
            // codes keep just their single value.
            if (_agility != 0 || _intelligence != 0 || _strength != 0)
            {
                //计算各种属性
                switch (HeroManager.instance.GetAllHeroByPetid(_dynamicData.heroID).type)
                {
                    case HeroType.AGILITY:
                        _CalcAgility();
                        break;
                    case HeroType.INTELLIGENCE:
                        _CalcIntelligence();
                        break;
                    case HeroType.STRENGTH:
                        _CalcStrength();
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 力量型英雄属性计算公式
    /// </summary>
    private void _CalcStrength()
    {
        // Example: raw strength 700 gives maxhealth 12600, attack 700 and defense 700 / 7 = 100,
        // which read as 126, 7 and 1. Anti-magic and phy_crit are assigned, so with no
        // intelligence or agility they are 0.
        _maxhealth += _strength * 18;
        _attack += (int)(_strength * 1.0f + _agility * 0.4f);
        _magic += (int)(_intelligence * 2.4f);
        _defense += (_agility / 14) + (_strength / 7);
        _anti_magic = (int)(_intelligence * 0.1f);
        _phy_crit = (int)(_agility * 0.4f);
    }

    /// <summary>
    /// 智力型英雄属性计算公式
    /// </summary>
    private void _CalcIntelligence()
    {
        // Example: raw intelligence 1000 gives attack +1000, magic 2400 and anti_magic +100, which
        // read as 10, 24 and 1.
        _maxhealth += _strength * 18;
        _attack += (int)(_intelligence * 1.0f + _agility * 0.4f);
        _magic = (int)(_intelligence * 2.4f);
        _defense += (_agility / 14) + (_strength / 7);
        _anti_magic += (int)(_intelligence * 0.1f);
        _phy_crit = (int)(_agility * 0.4f);
    }

    /// <summary>
    /// 敏捷型英雄属性计算公式
    /// </summary>
    private void _CalcAgility()
    {
        // Example: raw agility 700 gives defense 700 / 14 = 50 (integer division) and phy_crit
        // 280, which read as 1 and 3. Attack becomes agility * 1.4, truncated to an integer.
        _maxhealth += _strength * 18;
        _attack = (int)(_agility * 1.4f);
        _magic = (int)(_intelligence * 2.4f);
        _defense = (_agility / 14) + (_strength / 7);
        _anti_magic = (int)(_intelligence * 0.1f);
        _phy_crit = (int)(_agility * 0.4f);
    }
}

//技能动态数据
public class SkillDynamicData
{
    /// <summary>
    /// heroID and position together select the skill template; level selects the per-level text,
    /// property pair and cost.
    /// </summary>
    public int heroID;
    public int position;
    public int level;

    public SkillDynamicData() { }
}

public class HeroDotaDynamicData
{
    public bool isMine;
    public int dropCoin;
    public int dropCount;

    public HeroDotaDynamicData() { }
}

public class HeroDrop
{
    public int coin;
    public int dropCount;

    public HeroDrop() { }
}

/// <summary>
/// Array-based form with the same fields as SpecialDataProcess, which uses growable lists.
/// </summary>
public class SpecialData
{
    public int frame;
    public short time;
    public SpecialData.Single[] mine;
    public SpecialData.Single[] opp;

    public SpecialData() { }

    public class Single
    {
        public int tplID;
        public byte star;
        public byte grade;
        public short level;
        public int beginHp;
        public short beginMp;
        public FrameDataProcess[] frameData;

        public Single() { }
    }
}

public class SpecialDataProcess
{
    public int frame;
    /// <summary>
    /// Set at construction to the seconds since startup, truncated and stored as a short.
    /// </summary>
    public short time = (short)UnityEngine.Time.realtimeSinceStartup;
    public List<SpecialDataProcess.SingleProcess> mine = new List<SpecialDataProcess.SingleProcess>();
    public List<SpecialDataProcess.SingleProcess> opp = new List<SpecialDataProcess.SingleProcess>();

    public SpecialDataProcess() { }

    public class SingleProcess
    {
        public int tplID;
        public byte star;
        public byte grade;
        public short level;
        public int beginHp;
        public short beginMp;
        /// <summary>
        /// One entry of HP and MP per recorded frame for this hero.
        /// </summary>
        public List<FrameDataProcess> frameData = new List<FrameDataProcess>();

        public SingleProcess() { }
    }
}

public class FrameDataProcess
{
    public int frame;
    public int hp;
    public short mp;

    public FrameDataProcess() { }
}
