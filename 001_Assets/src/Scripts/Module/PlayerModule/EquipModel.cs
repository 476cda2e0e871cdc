using UnityEngine;
using System.Collections.Generic;
using ClientServerCommunication;

/// <summary>
/// Per-instance state of an equipment piece. grade is 1-based, with 0 meaning no grade yet.
/// </summary>
public class EquipDynamicData
{
    public HeroData hero = null;

    public int tplID = 0;

    public int nextTplID = 0;

    public int grade = 0;

    public int enchantExp = 0;

    /// <summary>
    /// 1-based; positionIndex gives the 0-based form.
    /// </summary>
    public int position = 1;

	public int positionIndex
	{
		get{return position -1;}
	}

	public int gradeIndex
	{
		// Clamped so grade 0 maps to index 0, the same as grade 1.
		get{ return grade -1 < 0 ? 0: grade - 1;}
	}

    public bool isEnabled
    {
        get
        {
			// Enabled only when attached to a hero and at least the hero's grade. Hero grade 3
			// with equip grade 2 is disabled.
			if( hero != null && hero.dynamicData != null &&  grade >= hero.dynamicData.grade)
            	return true;
			return false;
        }
    }
}


/// <summary>
/// Derived equipment stats, computed when enabled dynamic data is assigned. Otherwise the fields
/// keep their previous values.
/// </summary>
[System.Serializable]
public class EquipData {

    private EquipDynamicData _dynamicData = null;
	
	

    public EquipDynamicData dynamicData
    {
        get
        {
            return _dynamicData;
        }
        set
        {
			// The value must not be null, since isEnabled is read on it. Reassigning the same
			// instance does nothing, and a disabled one leaves the old stats in place.
			if(_dynamicData != value)
			{
				_dynamicData = value;
				if (_dynamicData.isEnabled)
				{
					_ResetBaseData();
				}
			}
        }
    }

	/// <summary>
	/// <remark> 锻造等级 </remark>
	/// </summary>
	/// <value>The ench lv.</value>
	public int enchLv
	{
		get{ return _enchLv;}
	}

	int _enchLv = 0;

	int _maxHealth;
	int _maxEnergy;
	int _attack;
	int _magic;
	int _defense;
	int _antiMagic;
	int _phyCrit;
	int _magicCrit;
	int _hpSpeed;
	int _mpSpeed;
	int _phyPen;
	int _magicPen;
	int _vampire;
	int _cure;
	int _dodge;
	int _energyCostDec;
	int _attackDistance;
	int _attackSpeed;
	int _moveSpeed;
	int _addSkillLevel;
	float _silenceDefend;
	float _desTimer;
	int _equipHitrate;
	/// <summary>
	/// Scale table indexed by enchant level.
	/// </summary>
	int[] ENCH_BY_LV = HeroManager.ENCH_BY_LV;
	private HeroType _type;


	List<int> _baseEquipID = new List<int>();

	public EquipData(HeroType type)
	{
		_type = type;
	}

	private void _ResetBaseData()
	{
		// Zeroed first so the strength, agility and intelligence getters return raw template
		// values during the base calculation. _CalcEnch then scales the results once; without
		// this, attributes would be scaled twice.
		_enchLv = 0;
		// Types other than these three leave the previous stats in place.
		switch (type)
		{
			case HeroType.Strength:
				_CalcStrength();
				break;
			case HeroType.Intelligence:
				_CalcIntelligence();
				break;
			case HeroType.Agility:
				_CalcAgility();
				break;
		}
		// Depends on enchant exp and template colour. It must be a valid index into ENCH_BY_LV.
		_enchLv = EnchantingManager.instance.GetEnchantingLevel(_dynamicData.enchantExp, tpl.gradeColor);
		_CalcEnch();
	}

	//计算锻造带来的属性增加
	private void _CalcEnch()
	{
		// Level 0 keeps base stats. Float stats, addSkillLevel and hitrate are never scaled.
		if (_enchLv != 0)
		{
			_maxHealth = EnchantingManager.instance.GetNearestInt(_maxHealth, ENCH_BY_LV[_enchLv]);
			_maxEnergy = EnchantingManager.instance.GetNearestInt(_maxEnergy, ENCH_BY_LV[_enchLv]);
			_attack = EnchantingManager.instance.GetNearestInt(_attack, ENCH_BY_LV[_enchLv]);
			_magic = EnchantingManager.instance.GetNearestInt(_magic, ENCH_BY_LV[_enchLv]);
			_defense = EnchantingManager.instance.GetNearestInt(_defense, ENCH_BY_LV[_enchLv]);
			_antiMagic = EnchantingManager.instance.GetNearestInt(_antiMagic, ENCH_BY_LV[_enchLv]);
			_phyCrit = EnchantingManager.instance.GetNearestInt(_phyCrit, ENCH_BY_LV[_enchLv]);
			_magicCrit = EnchantingManager.instance.GetNearestInt(_magicCrit, ENCH_BY_LV[_enchLv]);
			_hpSpeed = EnchantingManager.instance.GetNearestInt(_hpSpeed, ENCH_BY_LV[_enchLv]);
			_mpSpeed = EnchantingManager.instance.GetNearestInt(_mpSpeed, ENCH_BY_LV[_enchLv]);
			_phyPen = EnchantingManager.instance.GetNearestInt(_phyPen, ENCH_BY_LV[_enchLv]);
			_magicPen = EnchantingManager.instance.GetNearestInt(_magicPen, ENCH_BY_LV[_enchLv]);
			_vampire = EnchantingManager.instance.GetNearestInt(_vampire, ENCH_BY_LV[_enchLv]);
			_cure = EnchantingManager.instance.GetNearestInt(_cure, ENCH_BY_LV[_enchLv]);
			_dodge = EnchantingManager.instance.GetNearestInt(_dodge, ENCH_BY_LV[_enchLv]);
			_energyCostDec = EnchantingManager.instance.GetNearestInt(_energyCostDec, ENCH_BY_LV[_enchLv]);
			_attackDistance = EnchantingManager.instance.GetNearestInt(_attackDistance, ENCH_BY_LV[_enchLv]);
			_attackSpeed = EnchantingManager.instance.GetNearestInt(_attackSpeed, ENCH_BY_LV[_enchLv]);
			_moveSpeed = EnchantingManager.instance.GetNearestInt(_moveSpeed, ENCH_BY_LV[_enchLv]);
		}
	}

	void _CalcAgility()
	{
		//Max Health
		_maxHealth = tpl.maxhealth + strength * (int)18;

		_maxEnergy = tpl.maxenergy;

		//Attack attack+ agility
		_attack = (int)(tpl.attack + agility * 1.4f);

		//Magic magic + intelligence
		_magic = (int)(tpl.magic + intelligence * 2.4f);
		
		//Defense defense+agility/14+strength/7
		_defense = tpl.defense + agility / 14 + strength / 7;
		
		//Antimagic 
		_antiMagic = (int)(tpl.antimagic + intelligence * 0.1f);
		
		//Phycrit
		_phyCrit = (int)(tpl.phycrit + agility * 0.4f);
		
		_magicCrit = tpl.magiccrit;
		
		//hpspeed
		_hpSpeed = tpl.hpspeed;
		
		//energyspeed
		_mpSpeed = tpl.mpspeed;
		
		_phyPen = tpl.phypen;
		
		_magicPen = tpl.magicpen;
		
		_vampire = tpl.vampire;
		
		_cure = tpl.cure;
		
		//dodge
		_dodge = tpl.dodge;
		
		//energyback
		_energyCostDec = tpl.energycostdec;
		
		//attackdistance
		_attackDistance = tpl.attackdistance;
		
		//attackspeed
		_attackSpeed = tpl.attackspeed;
		
		_moveSpeed = tpl.movespeed;
		_addSkillLevel = tpl.addSkillLevel;
		_silenceDefend = tpl.silenceDefend;
		_desTimer = tpl.desTimer;
		_equipHitrate = tpl.equipHitrate;
	}
	
	void _CalcIntelligence()
	{
		//Max Health
		_maxHealth = tpl.maxhealth + strength * (int)18;
		
		//Max Energy
		_maxEnergy = tpl.maxenergy;
		
		//Attack attack+intelligence*1 +agility*0.4f
		_attack = (int)(tpl.attack + intelligence * 1+ agility * 0.4f);
		
		//Magic magic + intelligence 
		_magic = (int)(tpl.magic + intelligence * 2.4f);
		
		//Defense defense+agility/14+strength/7
		_defense = tpl.defense + agility / 14 + strength / 7;
		
		//Antimagic antimagic + intelligence * 0.1f
		_antiMagic = (int)(tpl.antimagic + intelligence * 0.1f);
		
		//Phycrit phycrit + agility * 0.4f
		_phyCrit = (int)(tpl.phycrit + agility * 0.4f);
		
		_magicCrit = tpl.magiccrit;
		
		//hpspeed
		_hpSpeed = tpl.hpspeed;
		
		//energyspeed
		_mpSpeed = tpl.mpspeed;
		
		_phyPen = tpl.phypen;
		
		_magicPen = tpl.magicpen;
		
		_vampire = tpl.vampire;
		
		_cure = tpl.cure;
		
		//dodge
		_dodge = tpl.dodge;
		
		//energyback
		_energyCostDec = tpl.energycostdec;
		
		//attackdistance
		_attackDistance = tpl.attackdistance;
		
		//attackspeed
		_attackSpeed = tpl.attackspeed;
		
		//movespeed
		_moveSpeed = tpl.movespeed;
		_addSkillLevel = tpl.addSkillLevel;
		_silenceDefend = tpl.silenceDefend;
		_desTimer = tpl.desTimer;
		_equipHitrate = tpl.equipHitrate;
		
	}
	
	void _CalcStrength()
	{
		//Max Health
		_maxHealth = tpl.maxhealth + strength * (int)18;
		
		//Max Energy
		_maxEnergy = tpl.maxenergy;
		
		//Attack attack+agility*0.4f + strength*1
		_attack = (int)(tpl.attack + strength * 1 + agility * 0.4f);
		
		//Magic magic + intelligence * 2.4f
		_magic = (int)(tpl.magic + intelligence * 2.4f);
		
		//Defense defense + agility/14 + strength/7
		_defense = tpl.defense + agility / 14 + strength / 7;
		
		//Antimagic antimagic + intelligence * 0.1f
		_antiMagic = (int)(tpl.antimagic + intelligence * 0.1f);
		
		//Phycrit phycrit + agility * 0.4f
		_phyCrit = (int)(tpl.phycrit + agility * 0.4f);
		
		_magicCrit = tpl.magiccrit;
		
		//hpspeed
		_hpSpeed = tpl.hpspeed;
		
		//energyspeed
		_mpSpeed = tpl.mpspeed;
		
		_phyPen = tpl.phypen;
		
		_magicPen = tpl.magicpen;
		
		_vampire = tpl.vampire;
		
		_cure = tpl.cure;
		
		//dodge
		_dodge = tpl.dodge;
		
		//energyback
		_energyCostDec = tpl.energycostdec;
		
		//attackdistance
		_attackDistance = tpl.attackdistance;
		
		//attackspeed
		_attackSpeed = tpl.attackspeed;
		
		//movespeed
		_moveSpeed = tpl.movespeed;
		_addSkillLevel = tpl.addSkillLevel;
		_silenceDefend = tpl.silenceDefend;
		_desTimer = tpl.desTimer;
		_equipHitrate = tpl.equipHitrate;
	}

	/// <summary>
	/// 装备模板
	/// </summary>
	/// <value>The tpl.</value>
	public EquipTplItem tpl
	{
		// Needs dynamicData set and an entry in baseEquipID at gradeIndex.
		get{ return HeroManager.instance.GetEquipTpl(baseEquipID[dynamicData.gradeIndex]);}
	}
	
	public EquipTplItem nextTpl
	{
		get
		{
			// Null past the end. Grade 0 yields entry 0 because gradeIndex is 0 for grades 0 and
			// 1; grade 1 yields entry 1.
			if(dynamicData.gradeIndex + 1 < baseEquipID.Count)
			{ 
				if( dynamicData.grade == 0)
				{
					return HeroManager.instance.GetEquipTpl(baseEquipID[0]);
				}
				return HeroManager.instance.GetEquipTpl(baseEquipID[dynamicData.gradeIndex+1]);
			}
			return null;
		}

	}

	public EquipTplItem theNextTpl
	{
		get
		{
			// Two steps ahead; grade 0 yields entry 1.
			if(dynamicData.gradeIndex + 2 < baseEquipID.Count)
			{ 
				if( dynamicData.grade == 0)
				{
					return HeroManager.instance.GetEquipTpl(baseEquipID[1]);
				}
				return HeroManager.instance.GetEquipTpl(baseEquipID[dynamicData.gradeIndex + 2]);
			}
			return null;
		}
		
	}

	/// <summary>
	/// 名称
	/// </summary>
	/// <value>The name.</value>
	public string name
	{
		get
		{
			return tpl.name;
        }
    }


	/// <summary>
	/// 描述
	/// </summary>
	/// <value>The desc.</value>
	public string desc
	{
		get{ 	
			return tpl.desc;
        }
    }
	/// <summary>
	/// Res 文件夹下的  Multires\ icon\destiny\assets\Multires\icon\destiny\destiny_**
	/// </summary>
	/// <value>The icon.</value>
	public string icon
	{
		get{
			return tpl.icon.ToString();
		}
	}



	/// <summary>
	/// 力量
	/// </summary>
	/// <value>The strength.</value>
	public int strength
		{
		get
		{
			// Zero unless enabled. An enchant level above 0 scales the template value.
			if (_enchLv > 0)
			{
				if (dynamicData != null && dynamicData.isEnabled)
				{
					return EnchantingManager.instance.GetNearestInt(tpl.strength, ENCH_BY_LV[_enchLv]);
				}
				return 0;
			}
			else
			{
				if(dynamicData != null && dynamicData.isEnabled) 
				{ 
					return tpl.strength;
				}
				return 0;
			}
		}
	}


	/// <summary>
	/// 智力
	/// </summary>
	/// <value>The intelligence.</value>
	public int intelligence
	{ 
		get
		{
			if (_enchLv > 0)
			{
				if (dynamicData != null && dynamicData.isEnabled)
				{ 
					return EnchantingManager.instance.GetNearestInt(tpl.intelligence, ENCH_BY_LV[_enchLv]);
				}
				return 0;
			}
			else
			{
				if(dynamicData != null && dynamicData.isEnabled) 
				{ 
					return tpl.intelligence;
				}
				return 0;
			}
		}
	}

	/// <summary>
	/// 敏捷
	/// </summary>
	/// <value>The agility.</value>
	public int agility
	{ 
		get
		{
			if (_enchLv > 0)
			{
				if (dynamicData != null && dynamicData.isEnabled)
				{ 
					return EnchantingManager.instance.GetNearestInt(tpl.agility, ENCH_BY_LV[_enchLv]);
				}
				return 0;
			}
			else
			{
				if(dynamicData != null && dynamicData.isEnabled) 
				{ 
					return tpl.agility;
				}
				return 0;
			}
		}
	}


	/// <summary>
	/// 升级所需物品
	/// </summary>
	/// <value>The lvup items.</value>
	public List<LvupItem> lvupItems
	{
		get
		{
			return tpl.lvupNeedItems;
        }
    }

	public List<LvupItem> nextLvupItems
	{
		get
		{
			if(nextTpl != null)
				return nextTpl.lvupNeedItems;
			return null;
		}
	}

    /// <summary>
    /// 装备铸造等级
    /// </summary>
	public int forgingLevel
	{
		get{ return tpl.forginglevel; }
	}

	public int forgingCost
    {
		get{return tpl.forgingcost;}
    }
	/// <summary>
	/// 最大生命值
	/// </summary>
	/// <value>The max health.</value>
	public int maxHealth{
		get{return _maxHealth;}
	}
	/// <summary>
	/// 最大能量值
	/// </summary>
	/// <value>The max energy.</value>
	public int maxEnergy{
		get{ return _maxEnergy;}
	}
	/// <summary>
	/// 物理攻击
	/// </summary>
	/// <value>The attack.</value>
	public int attack{
		get{ return _attack;}
	}
	/// <summary>
	/// 魔法攻击
	/// </summary>
	/// <value>The magic.</value>
	public int magic{
		get{ return _magic;}
	}
	/// <summary>
	/// 物理防御
	/// </summary>
	/// <value>The defense.</value>
	public int defense{
		get{ return _defense;}
	}
	/// <summary>
	/// 魔法防御
	/// </summary>
	/// <value>The anti magic.</value>
	public int antiMagic{
		get{ return _antiMagic;}
	}
	/// <summary>
	/// 物理暴击
	/// </summary>
	/// <value>The phy crit.</value>
	public int phyCrit{
		get{ return _phyCrit;}
	}
	/// <summary>
	/// 魔法暴击
	/// </summary>
	/// <value>The magic crit.</value>
	public int magicCrit{
		get{ return _magicCrit;}
	}
	/// <summary>
	/// 生命恢复
	/// </summary>
	/// <value>The hp speed.</value>
	public int hpSpeed{
		get{ return _hpSpeed;}
	}
	/// <summary>
	/// 能量恢复
	/// </summary>
	/// <value>The mp speed.</value>
	public int mpSpeed{
		get{ return _mpSpeed;}
	}
	/// <summary>
	/// 物理穿透
	/// </summary>
	/// <value>The phy pen.</value>
	public int phyPen{
		get{ return _phyPen;}
	}
	/// <summary>
	/// 魔法穿透
	/// </summary>
	/// <value>The magic pen.</value>
	public int magicPen{
		get{ return _magicPen;}
	}
	/// <summary>
	/// 吸血
	/// </summary>
	/// <value>The vampire.</value>
	public int vampire{
		get{ return _vampire;}
	}
	/// <summary>
	/// 治疗
	/// </summary>
	/// <value>The cure.</value>
	public int cure{
		get{ return _cure;}
	}
	/// <summary>
	/// 闪避
	/// </summary>
	/// <value>The dodge.</value>
	public int dodge{
		get{ return _dodge;}
	}
	/// <summary>
	/// 技能消耗减少
	/// </summary>
	/// <value>The energy cost dec.</value>
	public int energyCostDec{
		get{ return _energyCostDec;}
	}
    /// <summary>
    /// 攻击距离
    /// </summary>
    /// <value>The attack distance.</value>
	public int attackDistance{
		get{ return _attackDistance;}
	}

    /// <summary>
    /// 攻击速度
    /// </summary>
    /// <value>The attack speed.</value>
	public int attackSpeed{
		get{ return _attackSpeed;}
	}

    /// <summary>
    /// 移动速度
    /// </summary>
    /// <value>The move speed.</value>
	public int moveSpeed{get{return _moveSpeed;} }
	/// <summary>
	/// 技能等级加成
	/// </summary>
	/// <value>The add skill level.</value>
	public int addSkillLevel{
		get{return _addSkillLevel;}
	}
	/// <summary>
	/// 抵抗沉默
	/// </summary>
	/// <value>The silence defend.</value>
	public float silenceDefend{
		get{return _silenceDefend;}
	}
	/// <summary>
	/// buff减少
	/// </summary>
	/// <value>The des timer.</value>
	public float desTimer{
		get{return _desTimer;}
	}

	/// <summary>
	/// Stored as int and exposed as float.
	/// </summary>
	public float equipHitrate
	{
		get { return _equipHitrate; }
	}

	public List<int> baseEquipID
	{
		get
		{
			return _baseEquipID;
		}
	}

	/// <summary>
	/// 装备类型
	/// </summary>
	public HeroType type
	{
		get
		{
			return _type;
		}
	}
}
