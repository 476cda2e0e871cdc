/*
 * Attaches a RateArmor to the target whose rate and lifetime grow with skill level. Non-positive
 * rate settings are logged, but the armor is still added.
 */
using System.Text;
using UnityEngine;
using Basic;
/// <summary>
/// 创造护盾；
/// </summary>
public class CreateRateArmor : HitEffect
{

	
	public EffectPos fxPos
	{
		get{ return (EffectPos) layout.GetEnum("fxPos");}
	}
	
	public string armorFX
	{
		get{ return layout.GetString("armorFX");}
	}
	
	public int baseRate
	{
		get{ return layout.GetInt("baseRate");}
	}
	
	public int rateByLv
	{
		get{ return layout.GetInt("rateByLv");}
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
		if( baseRate <= 0 || rateByLv <= 0)
		{
			Debug.LogError("CreateRateArmor in " + mHero.dynamicData.tplID + " - " + name + " is Error.");
		}
		RateArmor armor = target.AddEffect<RateArmor>();
		
		// Rate is in ten-thousandths: baseRate 2000, rateByLv 500 and levelIndex 2 give 3000, so
		// 0.3.
		armor.rate = (baseRate + rateByLv * mHeroAction.levelIndex)* 0.0001f;
		armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex)*0.01f;
		
		
		armor.fxPos = fxPos;
		armor.armorFX = armorFX;
		armor.actor = mHero;
	}
	
	public override bool IsApplicable (Hero attacker , Hero target)
	{
		return base.IsApplicable(attacker , target);
	}
}
