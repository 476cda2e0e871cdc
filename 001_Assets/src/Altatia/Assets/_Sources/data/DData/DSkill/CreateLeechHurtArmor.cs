/*
 * Attaches a LeechHurtArmor to the target, or an OnDieLeechHurtArmor when isTriggerOnDie is set.
 * The amount is (baseArmor + armorByLv * levelIndex) * discount / 100 in integer math, and the
 * lifetime is in hundredths.
 */
using System.Text;
using UnityEngine;
using Basic;
/// <summary>
/// 创造护盾；
/// </summary>
public class CreateLeechHurtArmor : HitEffect
{

	public bool isTriggerOnDie
	{
		get{ return layout.GetBool("isTriggerOnDie");}
	}

	public EffectPos fxPos
	{
		get{ return (EffectPos) layout.GetEnum("fxPos");}
	}
	
	public string armorFX
	{
		get{ return layout.GetString("armorFX");}
	}
	
	public int baseArmor
	{
		get{ return layout.GetInt("baseArmor");}
	}
	
	public int armorByLv
	{
		get{ return layout.GetInt("armorByLv");}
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
		// A non-positive config only logs an error naming the template and this effect. Creation
		// continues.
		if( baseArmor <= 0 || armorByLv <= 0)
		{
			Log.Error("配置错误："+mHero.dynamicData.tplID+ "的" + name +"技能leechHurtArmor是否没配值");
		}
		// Both types are handled through a LeechHurtArmor variable, so the same fields are set
		// either way.
		LeechHurtArmor armor = isTriggerOnDie ? target.AddEffect<OnDieLeechHurtArmor>() : target.AddEffect<LeechHurtArmor>();
		
		armor.armor = (baseArmor + armorByLv * mHeroAction.levelIndex) * discount/100;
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
