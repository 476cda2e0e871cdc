/*
 * Puts three effects on the attacker, not the target, all lasting baseLifeTime * 0.01. They are a
 * MustCrit with crit count and shake settings, a HuanCiChangeAnimation that sets cooldown, range,
 * animation and hit fx, and an AlwaysDoNormalAction. Discount and skill level play no part.
 */
using UnityEngine;
using Basic;
/// <summary>
/// 创造强制暴击；
/// </summary>
public class CreateMustCrit : HitEffect
{
	public int newCD
	{
		get{ return layout.GetInt("newCD");}
	}
	public HeroAnimation animation
	{
		get{ return (HeroAnimation)layout.GetEnum("animation");}
	}
	public int actionRange
	{
		get{ return layout.GetInt("actionRange");}
	}
	public int baseLifeTime
	{
		get{ return layout.GetInt("baseLifeTime");}
	}

	public bool fxOnTarget
	{
		get{ return layout.GetBool("fxOntarget");}
	}
	
	public Vector3 fxOffset
	{
		get{ return layout.GetVector3("fxOffset");}
	}
	public float hitDelay
	{
		get{ return layout.GetFloat("hitDelay") * 0.01f;}
	}
	public int critTimes
	{
		get{ return layout.GetInt("critTimes");}
	}
	public float shake
	{
		get{ return layout.GetFloat("shake");}
	}
	public float duration
	{
		get{ return layout.GetFloat("duration");}
	}
	public float interval
	{
		get{ return layout.GetFloat("interval");}
	}
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		MustCrit armor = attacker.AddEffect<MustCrit>();
		
		armor.lifeTime = (float)baseLifeTime * 0.01f;
		armor.critTimes = critTimes;
		// Only hitDelay and the lifetimes are scaled by 0.01. Shake, duration and interval are
		// passed as configured.
		armor.shake = shake;
		armor.duration = duration;
		armor.interval = interval;
		
		armor.actor = mHero;
		
		//人物形象改变
		var armor2 = attacker.AddEffect<HuanCiChangeAnimation>();

		armor2.cd = newCD;
		
		armor2.actionRange = actionRange;
		armor2.lifeTime = (float)baseLifeTime * 0.01f;
		// delay is the value held by this effect itself, and the fx reuses this effect's
		// unitHitFX.
		armor2.delay= delay;
		armor2.hitDelay = hitDelay;
		armor2.fx = unitHitFX;
		armor2.fxOnTarget = fxOnTarget;
		armor2.fxOffset = fxOffset;
		armor2.animation= animation;

		//第二回合开始始终用普通技能
		var armor3 = attacker.AddEffect<AlwaysDoNormalAction>();

		armor3.lifeTime = (float)baseLifeTime * 0.01f;


	}
	
	public override bool IsApplicable (Hero attacker , Hero target)
	{
		return base.IsApplicable(attacker , target);
	}
}
