/*
 * Adds an OnCure effect to a target that is non-null and not dead. The cure amount is computed
 * from level, discount, the attacker's magic and the caster's cure stat, and the interval and
 * duration are in hundredths.
 */
using System.Text;
using UnityEngine;
using Basic;
/// <summary>
/// 创造回血状态；
/// </summary>
public class CreateOnCureAll : HitEffect
{
	
	public int lifeTime
	{
		get{ return layout.GetInt("lifeTime");}
	}
	
	
	public int interval
	{
		get{ return layout.GetInt("interval");}
	}
	
	public EffectPos fxPos
	{
		get{ return (EffectPos) layout.GetEnum("fxPos");}
	}
	
	public string cureFX
	{
		get{ return layout.GetString("cureFX");}
	}
	
	public int baseCure
	{
		get{ return layout.GetInt("baseCure");}
	}
	
	public int cureByLv
	{
		get{ return layout.GetInt("cureByLv");}
	}
	
	public int c
	{
		get{ return layout.GetInt("c");}
	}
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if( baseCure <= 0 || (cureByLv <= 0))
		{
			Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的治疗值应该为正！");
		}
		if(target!=null&&target.state !=HeroState.DIE)
		{
			OnCure armor = target.AddEffect<OnCure>();
			

			// Example: baseCure 100, cureByLv 10 and levelIndex 2 give 120, and discount 100 keeps
			// 120. Magic 200 with c 50 adds 1.0, giving 121. A caster cure of 20 multiplies by
			// 1.2, giving 145.2, which is rounded up to 146.
			armor.cure = Mathf.CeilToInt(((baseCure + cureByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f)* (mHero.cure * 0.01f + 1));
			armor.interval = interval * 0.01f;
			armor.time = lifeTime * 0.01f;
			armor.fxPos=fxPos;
			armor.fx= cureFX;
			
			armor.actor = mHero;
		}
	}
	
	public override bool IsApplicable (Hero attacker , Hero target)
	{
		return base.IsApplicable(attacker , target);
	}
}
