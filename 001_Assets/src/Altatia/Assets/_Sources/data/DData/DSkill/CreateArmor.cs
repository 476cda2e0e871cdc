/*
 * Attaches a shield effect to the target, an OnDieArmor when isTriggerOnDie is set and a
 * NormalArmor otherwise. The shield amount goes into exactly one of otherArmor, magicArmor or
 * physicArmor, chosen by isOther and then isMagic. Lifetime is scaled by 0.01, and the shield is
 * bound to the HUD anchor of the target's displayed hero.
 */
using System.Text;
using UnityEngine;
using Basic;
/// <summary>
/// 创造护盾；
/// </summary>
public class CreateArmor : HitEffect
{

	public bool isOther
	{
		get{ return layout.GetBool("isOther");}
	}

	public bool isMagic
	{
		get{ return layout.GetBool("isMagic");}
	}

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
		// Non-positive config values are only logged. The shield is still created with whatever
		// they compute.
		if( baseArmor <= 0 || armorByLv <= 0)
		{
			Debug.LogError("baseArmor:" + baseArmor);
			Debug.LogError("armorByLv:" + armorByLv);
			Debug.LogError("armor should be posstive in " + mHero.dynamicData.tplID + " - " + name);
		}

		NormalArmor armor = isTriggerOnDie ? target.AddEffect<OnDieArmor>() : target.AddEffect<NormalArmor>();

		if( !isOther)
		{
			if(isMagic)
			{
				// Integer math: baseArmor 100, armorByLv 20 and levelIndex 2 give 140, and
				// discount 80 gives 140*80/100 = 112.
				armor.magicArmor = (baseArmor + armorByLv * mHeroAction.levelIndex) * discount/100;
				armor.isMagic = true;
			}

			if(!isMagic)
			{
				armor.physicArmor = (baseArmor + armorByLv * mHeroAction.levelIndex)* discount/100;
				armor.isMagic = false;
			}

			armor.isOther = false;
		}
		else
		{
			armor.otherArmor = (baseArmor + armorByLv * mHeroAction.levelIndex)* discount/100;
			armor.isOther = true;
		}

		armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex)*0.01f;

		armor.fxPos = fxPos;
		armor.armorFX = armorFX;
		armor.actor = target;
		armor.attacker = mHero; 

		// Looks up the display-side hero for the target so the shield can follow its HUD anchor.
		var hero = DisplayManager.instance.GetHero(target);
		armor.FollowTransform = hero.unitHUDAnchor;
	}
	
	public override bool IsApplicable (Hero attacker , Hero target)
	{
		return base.IsApplicable(attacker , target);
	}
}
