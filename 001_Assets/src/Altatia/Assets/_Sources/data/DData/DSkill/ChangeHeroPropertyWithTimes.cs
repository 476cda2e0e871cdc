/*
 * Variant of the timed property change that sets a use count instead of a level-scaled lifetime.
 * It shares the grade gate, the self-or-target choice, the immunity and death checks, and direct
 * ENERGY handling. It creates a HeroPropertyEffectWithTimes with a fixed lifetime, isOneTurn set,
 * maxTimes from the layout and an optional list of skill positions. No float text is pushed.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Basic;

/// <summary>
/// 修改某些属性。
/// </summary>
public class ChangeHeroPropertyWithTimes : HitEffect
{
	/// <summary> 颜色 </summary>
	public Color color
	{
		get{ return layout.GetColor("color"); }
	}
	
	public bool canOverlap
	{
		get{ return layout.GetBool("canOverlap"); }
	}
	
	public EffectPos fxPos
	{
		get{ return  (EffectPos)layout.GetEnum("fxPos");}
	}
	
	public string fx
	{
		get{ return layout.GetString("fx");}
	}
	
	public HeroProperty property
	{
		get{ return  (HeroProperty)layout.GetEnum("property");}
	}
	
	public float baseValue
	{
		get{ return  layout.GetFloat("baseValue");}
	}
	
	public float deltaByLv
	{
		get{ return  layout.GetFloat("deltaByLv");}
	}
	
	public int baseLifeTime
	{
		get{ return  layout.GetInt("baseLifeTime");}
	}
	
	public int lifeTimeByLv
	{
		get{ return  layout.GetInt("lifeTimeByLv");}
	}
	
	public bool selfTarget
	{
		get{ return  layout.GetBool("selfTarget");}
	}
	
	public int grade
	{
		get{ return(layout.GetInt("grade"));}
	}
	
	public int maxTimes
	{
		get{ return(layout.GetInt("maxTimes"));}
	}
	
	public int[] effectSkillPos
	{
		get{ return layout.GetEnums("effectSkillPos");}
	}
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if(mHero.grade >= grade)
		{
			if(!selfTarget)
			{
				_ApplyToTarget(target);
			}
			else
			{
				_ApplyToTarget(attacker);
			}
		}
	}
	
	private void _ApplyToTarget(Hero target)
	{
		if(!IsImunityArmor(target, ImunityType.NoDuration) && (target.state != HeroState.DIE))
		{
			// Truncated like the plain property change: baseValue 2.5 plus deltaByLv 1.5 at
			// levelIndex 2 gives 5.
			int value = (int) (baseValue + deltaByLv * mHeroAction.levelIndex );
			if(property == HeroProperty.ENERGY)
			{
				target.energy += value;
			}
			else
			{
				HeroPropertyEffectWithTimes ef = target.AddEffect<HeroPropertyEffectWithTimes>();
				ef.attacker = mHero;
				ef.fxPos = fxPos;
				ef.fx = fx;
				// Lifetime is fixed at 90 here rather than computed from the layout.
				ef.lifeTime = 90;
				ef.property = property ;
				ef.value = value;
				ef.isDestroyWhenHeroDie = true;
				ef.actor = target;
				ef.canOverlap = canOverlap;
				ef.canChangeSingleToAoe = layout.GetBool("canChangeSingleToAoe");
				ef.color = color;
				ef.isOneTurn = true;
				ef.maxTimes = maxTimes;
				// The getter queries the layout on every access, including each loop pass. The
				// enum integers are cast to SkillPos one by one. With an empty array, skillPosList
				// is left untouched on the new effect.
				if(effectSkillPos.Length > 0)
				{
					ef.skillPosList = new List<SkillPos>();
					for(int i=0;i<effectSkillPos.Length;i++)
					{
						ef.skillPosList.Add((SkillPos)effectSkillPos[i]);
					}
				}
    
			}
		}
	}
	
	public override bool IsApplicable (Hero attacker , Hero target)
	{
		return base.IsApplicable(attacker , target);
	}
}
