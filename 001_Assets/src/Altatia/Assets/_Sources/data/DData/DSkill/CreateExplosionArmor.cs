/*
 * Attaches an ExplosionArmor to the target with a shield amount and a hurt amount, both scaled by
 * level and discount. It also sets the explosion fx, the range, and a timeout-explosion flag read
 * straight from the layout. The caster is set as actor. Only the armor values are checked for
 * being positive, and a failing check is just logged.
 */
using System.Text;
using UnityEngine;
using Basic;
/// <summary>
/// 创造护盾爆炸；
/// </summary>
public class CreateExplosionArmor : HitEffect
{
	public EffectPos fxPos
	{
		get{ return (EffectPos) layout.GetEnum("fxPos");}
	}
	
	public string armorFX
	{
		get{ return layout.GetString("armorFX");}
	}

	public string explosionFX
	{
		get{ return layout.GetString("explosionFX");}
	}

	public float explosionDistance
	{
		get{ return layout.GetFloat("explosionDistance");}
	}

	public int baseArmor
	{
		get{ return layout.GetInt("baseArmor");}
	}
	
	public int armorByLv
	{
		get{ return layout.GetInt("armorByLv");}
	}

	public int baseHurt
	{
		get{ return layout.GetInt("baseHurt");}
	}
	
	public int hurtByLv
	{
		get{ return layout.GetInt("hurtByLv");}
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
		if( baseArmor <= 0 || armorByLv <= 0)
		{
			Debug.LogError("armor should be posstive in " + mHero.dynamicData.tplID + " - " + name); 
		}
		  
		ExplosionArmor armor = target.AddEffect<ExplosionArmor>();
		
		armor.armor = (baseArmor + armorByLv * mHeroAction.levelIndex) * discount/100;
		// Same integer rule as the armor: baseHurt 50, hurtByLv 10 and levelIndex 1 give 60, and
		// discount 50 gives 30.
		armor.hurt = (baseHurt + hurtByLv * mHeroAction.levelIndex) * discount/100;

		armor.fxPos = fxPos;
		armor.armorFX = armorFX;

		armor.isTimeOutExplosion = layout.GetBool("isTimeOutExplosion");
		armor.explosionFX = explosionFX;
		// Distance is configured in hundredths, so 250 becomes 2.5.
		armor.distance = explosionDistance* 0.01f;
		armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex)*0.01f;
		armor.actor = mHero;
	}
	
	public override bool IsApplicable (Hero attacker , Hero target)
	{
		return base.IsApplicable(attacker , target);
	}
}
