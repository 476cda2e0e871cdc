/*
 * Attaches a DodgeAddProperty effect to the target with a property type, an amount, a lifetime and
 * an fx, setting the caster as its actor.
 */
using System.Text;
using UnityEngine;
using Basic;
/// <summary>
/// 创建闪避后增加目标属性状态
/// </summary>
public class CreateDodgeAddProperty : HitEffect
{
	public HeroProperty propertyType
	{
		get{ return (HeroProperty) layout.GetEnum("property");}
	}
	
	public EffectPos fxPos
	{
		get{ return  (EffectPos) layout.GetEnum("fxPos");}
	}
	
	public string addFx
	{
		get{ return layout.GetString("addFx");}
	}
	
	public float baseAmount
	{
		get{ return layout.GetFloat("baseAmount");}
	}
	
	public float amountByLv
	{
		get{ return layout.GetFloat("amountByLv");}
	}
	
	public int baseLifeTime
	{
		get{ return layout.GetInt("baseLifeTime");}
	}
	
	
	public int lifeTimeByLv
	{
		get{ return layout.GetInt("lifeTimeByLv");}
	}
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
       DodgeAddProperty ef = target.AddEffect<DodgeAddProperty>();
		
		// Float math, then truncation: baseAmount 10.5, amountByLv 1.5 and levelIndex 3 give 15,
		// and discount 90 gives 13.5, stored as 13. The lifetime on the next line is in
		// hundredths.
		ef.addAmount = (int)((baseAmount + amountByLv * mHeroAction.levelIndex)*discount/100f) ;
		ef.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
		ef.propertyType = propertyType;
		ef.fxPos = fxPos;
		ef.addFx = addFx;
		ef.actor = mHero;
	}
	
	public override bool IsApplicable (Hero attacker , Hero target)
	{
		return base.IsApplicable(attacker , target);
	}
}
