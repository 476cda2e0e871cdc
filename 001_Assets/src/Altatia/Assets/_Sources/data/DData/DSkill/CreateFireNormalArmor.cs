/*
 * Attaches a FireArmor to the target. It is a shield whose amount goes to magicArmor or
 * physicArmor by isMagic, plus burn settings: fx, color, timer, damage, distance and whether the
 * burn is magic. Timer and distance are stored as integers and scaled by 0.01, while burn damage
 * is the raw sum. The caster is the attacker, and the shield follows the HUD anchor of the
 * target's displayed hero.
 */
using System.Text;
using UnityEngine;
using Basic;

/// <summary>
/// 创建火盾
/// </summary>
public class CreateFireNormalArmor : HitEffect
{

	public float burnDistance
	{
		get{ return layout.GetInt("burnDistance") * 0.01f;}
	}

	public bool isMagicBurn
	{
		get{ return layout.GetBool("isMagicBurn");}
	}

	public Color burnColor
	{
		get{ return layout.GetColor("burnColor");}
	}

	
	public float burnTimer
	{
		get{ return layout.GetInt("burnTimer") * 0.01f;}
	}
	
	public float baseBurnDamage
	{
		get{ return layout.GetInt("baseBurnDamage");}
	}
	
	public float burnDamageByLV
	{
		get{ return layout.GetInt("burnDamageByLV");}
	}



	public bool isMagic
	{
		get{ return layout.GetBool("isMagic");}
	}

	public EffectPos FxPos
	{
		get{ return (EffectPos) layout.GetEnum("FxPos");}
	}

	public EffectPos burnPos
	{
		get{ return (EffectPos) layout.GetEnum("burnPos");}
	}
	
	public string armorFX
	{
		get{ return layout.GetString("armorFX");}
	}


	public string burnFx
	{
		get{ return layout.GetString("burnFx");}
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
	
	public int basDamage
	{
		get{ return layout.GetInt("basDamage");}
	}

	public int damageByLv
	{
		get{ return layout.GetInt("damageByLv");}
	}
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		// A non-positive base or per-level armor is logged with both values and the template id,
		// and the shield is still built.
		if( baseArmor <= 0 || armorByLv <= 0)
		{
			Debug.LogError("baseArmor:" + baseArmor);
			Debug.LogError("armorByLv:" + armorByLv);
			Debug.LogError("armor should be posstive in " + mHero.dynamicData.tplID + " - " + name);
		}
		
		FireArmor armor = target.AddEffect<FireArmor>();

		// The shield amount uses integer math, (baseArmor + armorByLv * levelIndex) * discount /
		// 100, truncated: 100 plus 20 at levelIndex 2 with discount 50 gives 70.
		if(isMagic)
		{
			armor.magicArmor = (baseArmor + armorByLv * mHeroAction.levelIndex)* discount /100;
			armor.isMagic = true;
		}
		
		if(!isMagic)
		{
			armor.physicArmor = (baseArmor + armorByLv * mHeroAction.levelIndex) * discount /100;
			armor.isMagic = false;
		}
		
		armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex)*0.01f;
		
		armor.burnPos = burnPos;
		armor.fxPos = FxPos;
		armor.armorFX = armorFX;
		armor.actor = target;
		armor.attacker = mHero;

		armor.burnFx = burnFx;
		armor.burnColor = burnColor;
		armor.burnTimer = burnTimer;

		// Burn damage scales with mHeroAction.level and ignores discount: base 20 with 5 per level
		// at level 4 gives 40.
		armor.burnDamage = baseBurnDamage + mHeroAction.level * burnDamageByLV;
		armor.isMagicBurn = isMagicBurn;
		armor.isMagic = isMagic;
		armor._distance = burnDistance;

		var hero = DisplayManager.instance.GetHero(target);
		armor.FollowTransform = hero.unitHUDAnchor;
	}
}
