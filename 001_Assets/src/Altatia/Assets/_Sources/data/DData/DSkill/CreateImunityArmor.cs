/*
 * Attaches an ImunityArmor to the target with flags for magic, physical and no-duration immunity
 * and a list of extra immunity enum values. It lasts (baseLifeTime + lifeTimeByLv * levelIndex) *
 * 0.01. AflameForAll reads the ImunityArmor components on its target to decide whether a burn is
 * blocked.
 */
using System.Text;
using UnityEngine;
using Basic;
/// <summary>
/// 创造免疫状态；
/// </summary>
public class CreateImunityArmor : HitEffect
{

	public EffectPos fxPos
	{
		get{ return (EffectPos) layout.GetEnum("fxPos");}
	}

	public string fx
	{
		get{ return layout.GetString("fx");}
	}

	public int baseLifeTime
	{
		get{ return layout.GetInt("baseLifeTime");}
	}
	
	
	public int lifeTimeByLv
	{
		get{ return layout.GetInt("lifeTimeByLv");}
	}

	public bool isMagic
	{
		get{ return layout.GetBool("isMagic");}
	}

	public bool isPhy
	{
		get{ return layout.GetBool("isPhy");}
	}
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		ImunityArmor armor = target.AddEffect<ImunityArmor>();
		
		armor.fxPos = fxPos;
		armor.fx = fx;
		armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex)*0.01f;
		armor.isMagic = isMagic;
		armor.isPhy = isPhy;
		armor.isNoDuration = layout.GetBool("isNoDuration");
		// extImunity keeps the raw enum integers returned by the layout.
		armor.extImunity = layout.GetEnums("extImunity");
		armor.actor = mHero;
	}
	
	public override bool IsApplicable (Hero attacker , Hero target)
	{
		return base.IsApplicable(attacker , target);
	}
}
