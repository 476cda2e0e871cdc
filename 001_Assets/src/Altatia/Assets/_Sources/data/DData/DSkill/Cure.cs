/*
 * Heals the target at once by a computed amount and shows the gain. It counts as applicable only
 * when the configured legal target rule and the base checks both pass.
 */
using UnityEngine;
using Basic;
/// <summary>
/// 增加生命值
/// </summary>
public class Cure : HitEffect
{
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
	
	
	public LegalTargetType legal
	{
		get{ return layout.GetLegalTargetType("legal");}
	}
	
	LegalTargetTypeAdjust _adjust;
	public LegalTargetTypeAdjust adjust
	{
		get
		{
			// Built once on first access and then cached, so the legal setting read at that moment
			// is used from then on.
			if(_adjust == null)
			{
				_adjust = new LegalTargetTypeAdjust(legal);
			}
			return _adjust;
		}
	}
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if( baseCure <= 0 || cureByLv <= 0)
		{
			Debug.LogError("Cure should be positive int " + mHero.dynamicData.tplID + " - " + name);
		}

		// Same formula as CreateOnCureAll: ceil(((base + byLv * levelIndex) * discount * 0.01 +
		// attacker.magic * c * 0.0001) * (1 + mHero.cure * 0.01)).
		int value = Mathf.CeilToInt(((baseCure + cureByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f)* (mHero.cure * 0.01f + 1));
		target.health += value;
		target.ShowAddHealth(value);
	}

	public override bool IsApplicable (Hero attacker , Hero target)
	{
		// The && short-circuits, so the base check runs only for legal targets.
		return adjust.IsLegal(attacker , target) && base.IsApplicable(attacker , target);
	}
}
