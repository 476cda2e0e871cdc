/*
 * Changes a hero property for a limited time when the caster's grade reaches the configured grade.
 * It applies to the target, or to the attacker when selfTarget is set. ENERGY is added straight to
 * the hero, while every other property goes through a new HeroPropertyEffect that carries the
 * value, lifetime, visuals and overlap flags. Afterwards a float text is pushed by the sign of the
 * value for attack, armor and the four movement directions.
 */
using System.Text;
using UnityEngine;
using Basic;

/// <summary>
/// 修改某些属性。
/// </summary>
public class ChangeHeroProperty : HitEffect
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
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		// mHero is the hero owning this effect, which need not be the attacker. Below the grade
		// the effect does nothing.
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
		// Skipped when the hero is dead or holds immunity of type NoDuration, so neither energy
		// nor a timed effect is applied then.
		if(!IsImunityArmor(target, ImunityType.NoDuration) && (target.state != HeroState.DIE))
		{
			// The float sum is truncated toward zero: baseValue 2.5, deltaByLv 1.5 and levelIndex
			// 2 give 5.5, so value is 5.
			int value = (int) (baseValue + deltaByLv * mHeroAction.levelIndex );
			if(property == HeroProperty.ENERGY)
			{
				target.energy += value;
			}
			else
			{
				HeroPropertyEffect ef = target.AddEffect<HeroPropertyEffect>();
				ef.attacker = mHero;
				ef.fxPos = fxPos;
				ef.fx = fx;
				// Lifetime is configured in hundredths: baseLifeTime 300 and lifeTimeByLv 50 at
				// levelIndex 2 give 400, which becomes 4.0.
				ef.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex)*0.01f ;
				ef.property = property ;
				ef.value = value;
				ef.isDestroyWhenHeroDie = true;
				ef.actor = target;
				ef.canOverlap = canOverlap;
				ef.canChangeSingleToAoe = layout.GetBool("canChangeSingleToAoe");
				ef.color = color;
    
			}
			
			// A value of zero shows no text. FORCE, ENERGY and any other property outside the
			// listed cases show none either.
			switch(property)
			{
			case HeroProperty.ATTACK:
				if(value < 0)
				{
					MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.debuff, "floating_text_dec_attack"));
				}
				else if(value > 0)
				{
					MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.buff, "floating_text_inc_attack"));
				}
				
				break;
			case HeroProperty.AMOR:
				if(value < 0)
				{
					MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.debuff, "floating_text_dec_amor"));
				}
				else if(value > 0)
				{
					MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.buff, "floating_text_inc_amor"));
				}
				break;
			case HeroProperty.FORWARD:
			case HeroProperty.BACK:
			case HeroProperty.LEFT:
			case HeroProperty.RIGHT:
				if(value < 0)
				{
					MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.debuff, "floating_text_dec_speed"));
				}
				else if(value > 0)
				{
					MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.buff, "floating_text_inc_speed"));
				}
				break;
			case HeroProperty.FORCE:
				break;
			default:
				break;
			}
		}
	}
	
	protected override void _AddUnitHitFx(Hero attacker, Hero target)
	{
		// The hit fx is added to the target only when unitHitFX is set, with the attacker passed
		// along.
		if (unitHitFX != null)
		{
			target.AddHeroFX(unitHitFX, hitFxPos, attacker, true , true);
		}
	}
	
	public override bool IsApplicable (Hero attacker , Hero target)
	{
		return base.IsApplicable(attacker , target);
	}
}
