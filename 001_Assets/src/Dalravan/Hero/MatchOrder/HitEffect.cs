/*
 * Provides a base component for skill hit effects and a set of subclasses that damage, heal,
 * revive or put timed status effects on heroes. Every tuning value is read from the `layout`
 * component when it is used. A skill calls `BeforeApply` and `AfterApply` once with the whole
 * target list, and `Apply` once per target; each call runs its hook at once or after the
 * configured delay in a coroutine. Subclasses override the empty hooks, mostly `_Apply`, and share
 * helpers for a level-based miss roll, immunity and armor checks, debuff time reduction and
 * property modifiers. Outcomes are shown by pushing `FFloatText` frame data to
 * `MatchManager.instance`.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using MinigameCore;

public class HitEffect : MatchBehavior
{
	/// <summary>
	/// Subtracted from the level gap in `_CheckMiss` for skill positions Four and Five. A target
	/// must be more than 20 or 40 levels above the action's level before those skills can miss.
	/// </summary>
	private const int SKILL_3_ADDITION = 20;
	private const int SKILL_4_ADDITION = 40;

	/// <summary>
	/// Holds every configured value. The properties below read it again on each access and keep no
	/// copy, except `Hurt.adjust`.
	/// </summary>
	public Dynamic_MonoBehaviour layout;

	public string unitHitFX{ get { return layout.GetString("unitHitFX"); } }
	public EffectPos hitFxPos{ get { return (EffectPos)layout.GetEnum("hitFxPos"); } }
	/// <summary>
	/// Stored as whole hundredths of a second: 50 gives 0.5 s. A value of zero or less makes all
	/// three phases run inside the calling method.
	/// </summary>
	public float delay{ get { return layout.GetInt("delay") * 0.01f; } }
	public HitTargetType hitTargetType { get { return (HitTargetType)layout.GetEnum("hitTargetType"); } }

	private HeroAction _mHeroAction;
	/// <summary>
	/// Looked up from the same GameObject on first use and cached. `_Destroy` clears it, so the
	/// next access looks it up again.
	/// </summary>
	protected HeroAction mHeroAction{
		get{
			if (null == _mHeroAction) {
				_mHeroAction = GetComponent<HeroAction>();
			}
			return _mHeroAction;
		}
	}
	
	private Hero _mHero;
	/// <summary>
	/// Reached through `mHeroAction`, so it works only when a `HeroAction` sits on this GameObject.
	/// </summary>
	protected Hero mHero{
		get{
			if (null == _mHero) {
				_mHero = mHeroAction.mHero;
			}
			return _mHero;
		}
	}

	protected override void _Destroy()
	{
		_mHeroAction = null;
		_mHero = null;

		base._Destroy();
	}
	
	/// <summary>
	/// Per-list phase. With a delay, the hook runs later in a coroutine and this call returns
	/// first, so callers cannot rely on its work being done when it returns.
	/// </summary>
	public void BeforeApply(Hero attacker, List<Hero> targets)
	{
		if (delay > 0f) {
			StartCoroutine(_DelayBeforeApply(attacker, targets));
		} else {
			_BeforeApply(attacker, targets);
		}
	}
	
	private IEnumerator _DelayBeforeApply(Hero attacker, List<Hero> targets)
	{
		// The pause flag is evaluated once, when the wait starts, and passed by value.
		yield return WaitForSuperAction.Do(this, delay, mHeroAction != null && mHeroAction.isPausing);
		_BeforeApply(attacker, targets);
	}
	
	protected virtual void _BeforeApply(Hero attacker, List<Hero> targets)
	{
		
	}

	public void AfterApply(Hero attacker, List<Hero> targets)
	{
		if (delay > 0f) {
			StartCoroutine(_DelayAfterApply(attacker, targets));
		} else {
			_AfterApply(attacker, targets);
		}
	}

	private IEnumerator _DelayAfterApply(Hero attacker, List<Hero> targets)
	{
		yield return WaitForSuperAction.Do(this, delay, mHeroAction != null && mHeroAction.isPausing);
		_AfterApply(attacker, targets);
	}
	
	protected virtual void _AfterApply(Hero attacker, List<Hero> targets)
	{
		
	}

	/// <summary>
	/// Per-target phase. A null target ends the call before any effect or hit fx. Without a delay,
	/// the hit fx is added before `_Apply` runs.
	/// </summary>
	public void Apply(Hero attacker, Hero target, int discount)
	{
		if (null == target) {
			return;
		}
		if (delay > 0f) {
			StartCoroutine(_DelayApply(attacker, target, discount));
		} else {
			_AddUnitHitFx(attacker, target);
			_Apply(attacker, target, discount);
		}
	}
	
	/// <summary>
	/// Adds the hit fx at `hitFxPos` on the target, with the attacker passed along. It is skipped
	/// when `unitHitFX` is null.
	/// </summary>
	protected virtual void _AddUnitHitFx(Hero attacker, Hero target)
	{
		if (unitHitFX != null) {
			target.AddHeroFX(unitHitFX, hitFxPos, attacker, true, false);
		}
	}
	
	//返回true 表示该目标对效果免疫
	protected bool IsImunityArmor(Hero target,ImunityType type = ImunityType.None)
	{
		bool result = false;
		List<ImunityArmor> imunityArmors = target.GetComponents<ImunityArmor>();
		foreach(var imunityArmor in imunityArmors)
		{
			// Once `result` is true, the `||` short-circuits, so `IsImunity` is not called on the
			// remaining components.
			result = result || imunityArmor.IsImunity(type);
		}
		
		return result;
	}
	
	/// <summary>
	/// Same check as the overload above, for the extended immunity type.
	/// </summary>
	protected bool IsImunityArmor(Hero target, ImunityTypeExt type)
	{
		bool result = false;
		List<ImunityArmor> imunityArmors = target.GetComponents<ImunityArmor>();
		foreach(var imunityArmor in imunityArmors)
		{
			result = result || imunityArmor.IsImunity(type);
		}
		
		return result;
	}
	
	private IEnumerator _DelayApply(Hero attacker, Hero target, int discount)
	{
		// On this path the hit fx is always shown after the wait, but `_Apply` runs only if the
		// attacker has not died in the meantime.
		yield return WaitForSuperAction.Do(this, delay);
		_AddUnitHitFx(attacker, target);
		if (attacker.state != HeroState.Die) {
			_Apply(attacker, target, discount);	
		}		
	}
	
	protected virtual void _Apply(Hero attacker, Hero target, int discount)
	{
		
	}
	
	/// <summary>
	/// `desTimer` works as a percentage cut: a base of 3 s with `desTimer` 25 gives 3 × 0.75 = 2.25
	/// s. A `desTimer` of 100 yields 0, and values above 100 yield a negative time.
	/// </summary>
	protected float _CheckTime(float baseTime, Hero actor)
	{
		float deltaTime = 0f;
		deltaTime = baseTime * ( 1 - actor.desTimer / 100f) ;
		return deltaTime;
	}
	
	/// <summary>
	/// True when the target has a `NormalArmor` component or any of the four armor bar values is
	/// nonzero. A target with neither gives false. The stun effects use it to block stuns on
	/// armored targets.
	/// </summary>
	protected bool _CheckArmor(Hero target)
	{
		NormalArmor normalArmor = target.GetComponent<NormalArmor>();
		if (normalArmor != null)
			return true;
		
		if (target.ArmorBar != null)
		{		
			if (target.ArmorBar._curArmor != 0 || target.ArmorBar._curOtherArmor != 0 || target.ArmorBar._curPhyArmor != 0 || target.ArmorBar._curMagicArmor != 0)
			{
				return true;
			}
			else 
				return false;
		}
		
		return false;
	}

	/// <summary>
	/// `allMiss` forces a miss with no roll and no floating text.
	/// </summary>
	protected bool _CheckMiss(Hero target, ImunityTypeExt imunityType)
	{		
		if (target.allMiss)
		{
			return true;
		}
		
		// `levelDelta` is the target's level minus the action's level, lowered by 20 or 40 for
		// positions Four and Five. Any other position leaves it at 0.
		int levelDelta = 0;
		switch (mHeroAction.skillPos)
		{
				case SkillPos.One:
				case SkillPos.Two:
				case SkillPos.Three:
					levelDelta = target.dynamicData.levelIndex - mHeroAction.levelIndex;
					break;
				case SkillPos.Four:
					levelDelta = target.dynamicData.levelIndex - mHeroAction.levelIndex - SKILL_3_ADDITION;
					break;
				case SkillPos.Five:
					levelDelta = target.dynamicData.levelIndex - mHeroAction.levelIndex - SKILL_4_ADDITION;
					break;
		}
		
		// With `levelDelta` of 0 or less, `missRate` stays 100, so the test below becomes
		// `Random(0, 100) < 0`.
		int missRate = 100;
		if (levelDelta > 0)
		{
			//被沉默英雄等级计算
			missRate = 1000 / (levelDelta + 10);
			switch(imunityType)
			{
				//如果是沉默技能，则冷却时间抵抗加成
				case ImunityTypeExt.Skill3:
					// Adds the caster's `silenceDefend` to `missRate`, which narrows the miss
					// window below.
					missRate += (int)mHero.silenceDefend;
					break;
			}
		}
		
		
		// Misses when the roll is under 100 − missRate. For example, a `missRate` of 50 misses on
		// rolls 0–49. A miss also queues the miss floating text.
		if (mHero.Random(0, 100) < 100 - missRate)
		{
			MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.ToughnessUp, "floating_text_miss"));
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// By default, only a living target applies, and only when this effect is configured with
	/// `hitTargetType` Defender.
	/// </summary>
	public virtual bool IsApplicable(Hero attacker, Hero target)
	{
		return target.state != HeroState.Die && hitTargetType == HitTargetType.Defender;
	}
	
	/// <summary>
	/// First passes the value through each `ActionPropertyEffect` on this GameObject in the order
	/// returned. It then applies each `HeroPropertyEffectWithTimes` on the attacker whose
	/// `skillPosList` contains this action's `skillPos`. Each step feeds its output into the next.
	/// </summary>
	public int Change(HeroProperty property, int value, Hero attacker)
	{
		var component = GetComponents<ActionPropertyEffect>();
		foreach(var c in component) {
			value = c.Change(property, value);
		}
		
		var attackerComponent = attacker.GetComponents<HeroPropertyEffectWithTimes>();
		foreach(var c in attackerComponent) {
			if (c.skillPosList.Contains(mHeroAction.skillPos))  {
				value = c.EffectiveChange(property, value);
			}
		}
		
		return value;
	}

	/// <summary>
	/// Returns the GameObject's name, which the error logs in this document include.
	/// </summary>
	public string name {
		get{
			return gameObject.name;
		}
	}
}

/// <summary>
/// 降低目标额外属性 比如残血
/// </summary>
public class Hurt : HitEffect
{
	/// <summary>
	/// Built from `legal` on the first access of `adjust`, then reused.
	/// </summary>
	private LegalTargetTypeAdjust _adjust;
	
	public int baseHurt{ get{ return layout.GetInt("baseHurt"); } }
	public int hurtByLv{ get{ return layout.GetInt("hurtByLv"); } }
	public LegalTargetType legal{ get{ return layout.GetLegalTargetType("legal"); } }
	public LegalTargetTypeAdjust adjust{
		get{
			if (_adjust == null) {
				_adjust = new LegalTargetTypeAdjust(legal);
			}
			return _adjust;
		}
	}
	
	/// <summary>
	/// The configured values are expected to be negative. A non-negative value only logs an error,
	/// and the change is still applied.
	/// </summary>
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if (baseHurt >= 0 || hurtByLv >= 0) {
			Debug.LogError("hurt should be nagetive in " + mHero.dynamicData.tplID + " - " + name);
		}
		// Example: `baseHurt` −100 and `hurtByLv` −10 at level 3 give −130. The target's health
		// drops by 130, and the caster's `hurtOther` rises by 130 because a negative value is
		// subtracted.
		int hurt = baseHurt + hurtByLv * mHeroAction.levelIndex;
		target.health += hurt;
		MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.HealthChange, hurt, true));
		mHero.dynamicData.other.hurtOther -= hurt;
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		// The `LegalTargetTypeAdjust` rule must accept the pair in addition to the base
		// alive/Defender test.
		return adjust.IsLegal(attacker, target) && base.IsApplicable(attacker, target);
	}
}

public class LeechDamage : Damage
{
	protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
	{
		var result = base._ApplyDamage(attacker, target, deltaHealth);
		return result;
	}
}

public class Lock : HitEffect
{
	public EffectPos fxPos{ get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx{ get{ return layout.GetString("fx"); } }
	public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
	public int deltaByLv{ get { return layout.GetInt("deltaByLv"); } }
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{		
		// The effect is skipped when the miss roll fails or the target carries Lock immunity.
		if (_CheckMiss(target,  ImunityTypeExt.Bomb) || IsImunityArmor(target, ImunityTypeExt.Lock)) return;
		
		var effect = target.AddEffect<Locked>();
		effect.fxPos = fxPos;
		effect.fx = fx;
		// Duration is configured in hundredths: 200 + 10 × level 5 = 250, which gives 2.5 s. It is
		// not shortened by `_CheckTime`.
		effect.time = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
		effect.actor = mHero;
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}

public class LockHero: HitEffect
{
	public EffectPos fxPos{ get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx{ get{ return layout.GetString("fx"); } }
	public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
	public int deltaByLv{ get { return layout.GetInt("deltaByLv"); } }
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{		
		// Same flow as `Lock`, but it adds `HeroLocked` and is blocked by Skill1 immunity instead.
		if (_CheckMiss(target, ImunityTypeExt.Bomb) || IsImunityArmor(target, ImunityTypeExt.Skill1)) return;
		
		var effect = target.AddEffect<HeroLocked>();
		effect.fxPos = fxPos;
		effect.fx = fx;
		effect.time = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
		effect.actor = mHero;
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}

public class Net : HitEffect
{
	public EffectPos fxPos{ get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx{ get{ return layout.GetString("fx"); } }
	public Color color{ get{ return layout.GetColor("color"); } }
	public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
	public int lifeTimeByLv{ get { return layout.GetInt("lifeTimeByLv"); } }
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{		
		// Blocked by a miss, by Magic, Net or NoDuration immunity, or by a dead target. Any of
		// these leaves the target without `Netted`.
		if (_CheckMiss(target,  ImunityTypeExt.Bomb) || IsImunityArmor(target, ImunityType.Magic) || IsImunityArmor(target, ImunityTypeExt.Net) || IsImunityArmor(target, ImunityType.NoDuration) || target.state == HeroState.Die) return;	
		var effect = target.AddEffect<Netted>();
		effect.fxPos = fxPos;
		effect.fx = fx;
		// The lifetime is in hundredths of a second and is not reduced by the target's `desTimer`.
		effect.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
		effect.actor = mHero;
		effect.color = color;
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}

/// <summary>
/// 百分比扣血
/// </summary>
public class PercentDamage : Damage
{
	public bool dependMax{ get { return layout.GetBool("dependMax"); } }
	/// <summary>
	/// Both percentages are configured as whole percents and become fractions: 10 gives 0.10.
	/// </summary>
	public float baseAttackPercent{ get { return layout.GetInt("baseAttackPercent") * 0.01f; } }
	public float attackPercentByLv{ get { return layout.GetInt("attackPercentByLv") * 0.01f; } }
	
	
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if (baseAttackPercent < 0f) {
			Debug.LogError("Err: " + mHero.dynamicData.tplID + " attach attack in " + target.teamID + name + " is negative");		
		}
		
		int attack = 0;
		
		float baseRate;
		if (isMagic)
		{
			// The rate grows with the action level plus the caster's `addSkillLevel`. Example:
			// 0.10 + 0.01 × (4 + 1) = 0.15.
			baseRate = baseAttackPercent + attackPercentByLv * (mHeroAction.levelIndex + mHero.addSkillLevel);
		}
		else
		{
			baseRate = baseAttackPercent + attackPercentByLv * (mHeroAction.levelIndex + mHero.addSkillLevel);
		}

		// `dependMax` picks the base health: with `maxHealth` 2000 the damage is 300; otherwise
		// 15% of the target's current health is used.
		if (dependMax) {
			attack = (int)(baseRate * target.maxHealth);	
		} else {
			attack = (int)(baseRate * target.health);
		}
		
		// The damage becomes a negative health change and then passes through each `DefendEffect`.
		// An `ImunityExtArmor` adjusts it by ref before `_ApplyDamage` applies it.
		int deltaHealth = -attack;
		
		var defendEffects = target.GetComponents<DefendEffect>();
		foreach(var defendEffect in defendEffects)
		{
			deltaHealth = defendEffect.Change(deltaHealth, attacker, isMagic);
		}
		
		ImunityExtArmor ImunityExtArmor = target.GetComponent<ImunityExtArmor>();
		if (ImunityExtArmor != null)
		{
			ImunityExtArmor.Change(ref deltaHealth, attacker, isMagic);
		}
		
		deltaHealth = _ApplyDamage(attacker, target, deltaHealth);

		//战报只保留扣血情况
		if (deltaHealth < 0)
			MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.HealthChange, deltaHealth, isMagic));
		
	}
}

public class Persuade : HitEffect
{
	public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
	public int lifeTimeByLv{ get { return layout.GetInt("lifeTimeByLv"); } }
	public EffectPos fxPos{ get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx{ get{ return layout.GetString("fx"); }}

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{		
		// Blocked by a miss roll, by Magic, NoDuration or Persuade immunity, or by a dead target.
		if (_CheckMiss(target,  ImunityTypeExt.Persuade) || IsImunityArmor(target, ImunityType.Magic) || IsImunityArmor(target, ImunityType.NoDuration) || IsImunityArmor(target, ImunityTypeExt.Persuade) || target.state == HeroState.Die) return;
		
		var effect = target.AddEffect<Persuaded>();
		effect.fxPos = fxPos;
		effect.fx = fx;
		// The duration in hundredths is converted to seconds, then shortened by the target's
		// `desTimer` through `_CheckTime`.
		effect.lifeTime = _CheckTime((baseLifeTime + mHeroAction.levelIndex * lifeTimeByLv) * 0.01f , target);
		effect.actor = mHero;
		
		FFloatText data = new FFloatText(target, FloatTextType.Normal, "floating_text_persuade");
		MatchManager.instance.PushFrameData(data);
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}

/// <summary>
/// 变羊
/// </summary>
public class Polymorph : HitEffect
{
	public string sheepAnimation{ get { return layout.GetString("sheepAnimation"); } }
	public int baseLiftTime{ get { return layout.GetInt("baseLiftTime"); } }
	public int deltaByLv{ get { return layout.GetInt("deltaByLv"); } }
	public string fx{ get { return layout.GetString("fx"); } }
	public EffectPos fxPos{ get { return (EffectPos)layout.GetEnum("fxPos"); } }
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		// Uses Skill5 for both the miss roll and the immunity test.
		if (_CheckMiss(target,  ImunityTypeExt.Skill5) || IsImunityArmor(target, ImunityTypeExt.Skill5)) return;
		
		var effect = target.AddEffect<Polymorphed>();
		effect.fxPos = fxPos;
		effect.fx = fx;
		// Duration follows the same hundredths-then-`_CheckTime` rule as `Silence`. The sheep
		// animation name is copied onto the effect.
		effect.lifeTime = _CheckTime((baseLiftTime + deltaByLv * mHeroAction.levelIndex) * 0.01f, target);
		effect.actor = mHero;
		effect.polymorphedAnimation = sheepAnimation;
	}	
}

public class Refresh : HitEffect
{
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		// Restores the target to full health directly, with no floating text.
		target.health = target.maxHealth;
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		// Applies only to a hurt target, so a target already at full health is never selected.
		return target.health < target.maxHealth && base.IsApplicable(attacker, target);
	}
}

/// <summary>
/// 复活
/// </summary>
public class ReviveHero : HitEffect
{
	public int baseHealth{ get { return layout.GetInt("baseHealth"); } }
	public int healthByLv{ get { return layout.GetInt("healthByLv"); } }
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		// A negative `baseHealth` revives at `maxHealth`. Otherwise health is `baseHealth` +
		// `healthByLv` × level, for example 500 + 50 × 2 = 600.
		target.SetHealth((baseHealth < 0 ? target.maxHealth : baseHealth + healthByLv * mHeroAction.levelIndex), true);
		target.SetState(HeroState.None, true);
		// Resets the animation alpha to 1, then plays the rise animation without looping.
		Color color = target.animationColor;
		color.a = 1f;
		target.SetAnimationColor(color);
		target.SetAnimation(HeroAnimation.Rise, false);
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		// Only dead targets apply. Unlike the base check, `hitTargetType` is ignored here.
		return target.state == HeroState.Die;
	}
}

public class RushDamage : Damage
{
	public int baseRate { get { return layout.GetInt("baseRate"); } }
	
	public int rateDesByLv { get { return layout.GetInt("rateDesByLv"); } }
	
	/// <summary>
	/// Reads the layout key `"useMaxHealth"`.
	/// </summary>
	public bool useMaxHealthy { get { return layout.GetBool("useMaxHealth"); } }
	
	/// <summary>
	/// Charges the caster a health cost before the normal damage runs through the base.
	/// </summary>
	protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
	{
		int cost = 0;
		if (useMaxHealthy == true)
		{
			// The rate is in ten-thousandths: (1000 − 50 × 4) / 10000 = 8%. With `maxHealth` 5000
			// the cost is 400; if the caster has only 300 health, the cost becomes 299, leaving 1.
			cost = (int)((baseRate - rateDesByLv * mHeroAction.levelIndex) / 10000f * mHero.maxHealth);
            if (cost > mHero.health)
            {
                cost = mHero.health - 1;
            }
		}
		else
		{
			// In this branch the cost is a share of the caster's current health, so it cannot
			// exceed it.
			cost = (int)((baseRate - rateDesByLv * mHeroAction.levelIndex) / 10000f * mHero.health);
		}
		
		mHero.health -= cost;
		// Shows the cost as a negative health change on the caster.
		MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.HealthChange, -cost, false));
		
		return base._ApplyDamage(attacker, target, deltaHealth);
	}	
}

/// <summary>
/// 衰老
/// </summary>
public class Senescent : HitEffect
{
	public EffectPos fxPos{ get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx{ get{ return layout.GetString("fx"); } }
	public Color color{ get{ return layout.GetColor("color"); } }
	public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
	public int lifeTimeByLv{ get { return layout.GetInt("lifeTimeByLv"); } }
	public int baseMagicDamageRate{ get { return layout.GetInt("baseMagicDamageRate"); } }
	public int magicDamageRateByLv{ get { return layout.GetInt("magicDamageRateByLv"); } }
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{		
		// Blocked by a miss roll, by Magic, NoDuration or Skill4 immunity, or by a dead target.
		if (_CheckMiss(target,  ImunityTypeExt.Bomb) || IsImunityArmor(target, ImunityType.Magic) || IsImunityArmor(target, ImunityType.NoDuration) || IsImunityArmor(target, ImunityTypeExt.Skill4) || target.state == HeroState.Die) return;
		var effect = target.AddEffect<Senescence>();
		effect.fxPos = fxPos;
		effect.fx = fx;
		effect.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
		effect.actor = mHero;
		// The rate is in ten-thousandths: 2000 + 100 × 5 = 2500, which gives 0.25.
		effect.magicDamageRate = (baseMagicDamageRate + magicDamageRateByLv * mHeroAction.levelIndex) * 0.0001f;
		effect.color = color;
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}

/// <summary>
/// 沉默目标
/// </summary>
public class Silence : HitEffect
{
	public EffectPos fxPos{ get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx{ get{ return layout.GetString("fx"); }}
	public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
	public int deltaByLv{ get { return layout.GetInt("deltaByLv"); } }

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{		
		// Passing Skill3 to `_CheckMiss` adds the caster's `silenceDefend` to its `missRate`.
		if (_CheckMiss(target,  ImunityTypeExt.Skill3) || IsImunityArmor(target, ImunityType.Magic) || IsImunityArmor(target, ImunityType.NoDuration) || IsImunityArmor(target, ImunityTypeExt.Skill3) || target.state == HeroState.Die) return;
		
		var effect = target.AddEffect<Silenced>();
		effect.fxPos = fxPos;
		effect.fx = fx;
		//成功之后的减益时间需要经过心智处理
		effect.lifeTime = _CheckTime((baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f, target);
		effect.actor = mHero;
		
		FFloatText data = new FFloatText(target, FloatTextType.Normal, "floating_text_silence");
		MatchManager.instance.PushFrameData(data);
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}

/// <summary>
/// 属性偷取
/// </summary>
public class StealHeroProperty : HitEffect
{
	public bool canOverlap{ get { return layout.GetBool("canOverlap"); } }
	public bool isOneTurn { get { return layout.GetBool("isOneTurn"); } }
	public HeroProperty property{ get { return (HeroProperty)layout.GetEnum("property"); } }
	public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
	public int lifeTimeByLv{ get { return layout.GetInt("lifeTimeByLv"); } }
	public int baseProportion{ get { return layout.GetInt("baseProportion"); } }
	public int proportionByLv{ get { return layout.GetInt("proportionByLv"); } }
	public string stealerFX{ get{ return layout.GetString("stealerFX"); } }
	public EffectPos stealerFXPos{ get { return (EffectPos)layout.GetEnum("stealerFXPos"); } }
	public string stealederFX{ get{ return layout.GetString("stealederFX"); } }
	public EffectPos stealederFXPos{ get { return (EffectPos)layout.GetEnum("stealederFXPos"); } }
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{		
		// Skips Magic or NoDuration immune and dead targets. No miss roll is made.
		if (IsImunityArmor(target, ImunityType.Magic) || IsImunityArmor(target, ImunityType.NoDuration) || target.state == HeroState.Die) return;
		// Integer division by 100 drops the remainder: 250 + 3 × 50 = 400 gives 4, and 150 gives
		// 1.
		int proportion = (baseProportion + mHeroAction.levelIndex * proportionByLv) / 100;
		
		//实现能量偷取类型。
		if (HeroProperty.Energy == property)
		{
			// Energy moves at once from the target to the attacker, with no lifetime.
			target.energy -= proportion;
			attacker.energy += proportion;
		}
		else
		{
			float lifeTime = (baseLifeTime + mHeroAction.levelIndex * lifeTimeByLv) * 0.01f;
			
			// Other properties are moved as two mirrored timed effects with the same lifetime and
			// overlap rule: the target's value is lowered by `proportion` and the caster's raised
			// by it. Both have `mHero` as actor and `isDestroyWhenActorDie` set.
			HeroPropertyEffect effect = target.AddEffect<HeroPropertyEffect>();
			effect.isOneTurn = isOneTurn;
			effect.property = property;
			effect.value -= proportion;
			effect.lifeTime = lifeTime;
			effect.actor = mHero;
			effect.canOverlap = canOverlap;
			effect.fx = stealederFX;
			effect.fxPos = stealederFXPos;
			effect.isDestroyWhenActorDie = true;
			
			effect = mHero.AddEffect<HeroPropertyEffect>();
			effect.isOneTurn = isOneTurn;
			effect.property = property;
			effect.value += proportion;
			effect.lifeTime = lifeTime;
			effect.actor = mHero;
			effect.canOverlap = canOverlap;
			effect.fx = stealerFX;
			effect.fxPos = stealerFXPos;
			effect.isDestroyWhenActorDie = true;
		}
		
		// Floating text is queued for attack, armor and speed properties only. Energy and any
		// other property show none.
		switch (property)
		{
			case HeroProperty.Attack:
				MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Normal, "floating_text_dec_attack"));
				MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.ToughnessUp, "floating_text_inc_attack"));
				break;
			case HeroProperty.Armor:
				MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Normal, "floating_text_dec_amor"));
				MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.ToughnessUp, "floating_text_inc_amor"));
				break;
			case HeroProperty.AttackSpeed:
			case HeroProperty.RunSpeed:
			case HeroProperty.MovementSpeed:
			case HeroProperty.Speed:
				MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Normal, "floating_text_dec_speed"));
				MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.ToughnessUp, "floating_text_inc_speed"));
				break;
			default:
				break;
		}
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}

/// <summary>
/// 眩晕
/// </summary>
public class Stun : HitEffect
{
	public bool isMagic { get { return layout.GetBool("isMagic"); } }
	public bool isForce { get { return layout.GetBool("isForce"); } }
	public bool hideHero { get { return layout.GetBool("hideHero"); } }
	public EffectPos fxPos{ get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx{ get{ return layout.GetString("fx"); }}
	public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
	public int deltaByLv{ get { return layout.GetInt("deltaByLv"); } }

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{	
		// A dead target is rejected before any roll is made.
		if (target.state == HeroState.Die) return;
		
		// Because `&&` binds tighter than `||`, a true `ignoreMiss` skips the miss roll and the
		// immunity and armor checks entirely. Otherwise all four must pass.
		if (layout.GetBool("ignoreMiss") || (! _CheckMiss(target, ImunityTypeExt.Skill2)) && !IsImunityArmor(target, ImunityTypeExt.Skill2) && !IsImunityArmor(target,ImunityType.NoDuration) && !_CheckArmor(target))
		{
			var effect = target.AddEffect<Stunned>();
			effect.hideHero = hideHero;
			effect.fxPos = fxPos;
			effect.fx = fx;
			//成功之后的减益时间需要经过心智处理
			effect.time = _CheckTime((baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f, target);
			effect.actor = mHero;
		}
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}

public class StunByDistance : Stun
{
	/// <summary>
	/// A range in hundredths of a world unit: 150 gives 1.5.
	/// </summary>
	public float distance{ get { return layout.GetInt("distance") * 0.01f; } }
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{	
		if (target.state == HeroState.Die) return;
		
		// The miss roll and its floating text happen before the range test below, so a target out
		// of range can still show the miss text.
		if (layout.GetBool("ignoreMiss") || (! _CheckMiss(target, ImunityTypeExt.Skill2)) && !IsImunityArmor(target, ImunityTypeExt.Skill2) && !IsImunityArmor(target,ImunityType.NoDuration) && !_CheckArmor(target))
		{
			if (attacker.matchObject != null && target.matchObject !=null)
			{
				// Only the horizontal gap is compared, and the stun needs both heroes to have a
				// `matchObject`.
				if (Mathf.Abs(attacker.matchObject.position.x - target.matchObject.position.x) <= distance)
				{
					var effect = target.AddEffect<Stunned>();
					effect.hideHero = hideHero;
					effect.fxPos = fxPos;
					effect.fx = fx;
					//成功之后的减益时间需要经过心智处理
					effect.time = _CheckTime((baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f, target);
					effect.actor = mHero;
				}
			}
		}
	}
}

/// <summary>
/// 眩晕（通过英雄召唤物计算等级）
/// </summary>
public class StunBySummon : HitEffect
{
	public SkillPos _OwnskillPos{ get { return (SkillPos)layout.GetEnum("_OwnskillPos"); } }
	public bool isMagic { get { return layout.GetBool("isMagic"); } }
	public bool isForce { get { return layout.GetBool("isForce"); } }
	public bool hideHero { get { return layout.GetBool("hideHero"); } }
	public EffectPos fxPos{ get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx{ get{ return layout.GetString("fx"); }}
	public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
	public int deltaByLv{ get { return layout.GetInt("deltaByLv"); } }
	/// <summary>
	/// Overwritten on each apply with the summoner's skill level.
	/// </summary>
	public int level=0;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		Summoned summoneds = mHero.GetComponent<Summoned>();
		if( summoneds != null)
		{
			// The level comes from the summoner's action whose `skillPos` matches `_OwnskillPos`,
			// not from this action.
			level = summoneds.actor.actions.Find(a => a.skillPos == _OwnskillPos).levelIndex;

			// A level of 0 or below stops the stun.
			if(level <= 0)
				return;

			// Checks whether the summon itself is dead, not the target.
			if (mHero.state == HeroState.Die) return;

			if (layout.GetBool("ignoreMiss") || (! _checkMisByParnet(target, ImunityTypeExt.Skill2,level)) && !IsImunityArmor(target, ImunityTypeExt.Skill2) && !IsImunityArmor(target,ImunityType.NoDuration) && !_CheckArmor(target))
			{
				var effect = target.AddEffect<Stunned>();
				effect.hideHero = hideHero;
				effect.fxPos = fxPos;
				effect.fx = fx;
				//成功之后的减益时间需要经过心智处理
				effect.time = _CheckTime((baseLifeTime + deltaByLv * level) * 0.01f, target);
				effect.actor = mHero;
			}
		}
	}

	/// <summary>
	/// Same formula as `_CheckMiss`, but the gap is measured against the summoner's level and the
	/// position is `_OwnskillPos`.
	/// </summary>
	private bool _checkMisByParnet(Hero target, ImunityTypeExt imunityType, int levelIndex)
	{
		if (target.allMiss)
		{
			return true;
		}
		
		int levelDelta = 0;
		switch (_OwnskillPos)
		{
		case SkillPos.One:
		case SkillPos.Two:
		case SkillPos.Three:
			levelDelta = target.dynamicData.levelIndex - levelIndex;
			break;
		case SkillPos.Four:
			levelDelta = target.dynamicData.levelIndex - levelIndex - 20;
			break;
		case SkillPos.Five:
			levelDelta = target.dynamicData.levelIndex - levelIndex - 40;
			break;
		}
		
		int missRate = 100;
		if (levelDelta > 0)
		{
			//被沉默英雄等级计算
			missRate = 1000 / (levelDelta + 10);
			switch(imunityType)
			{
				//如果是沉默技能，则冷却时间抵抗加成
			case ImunityTypeExt.Skill3:
				missRate += (int)mHero.silenceDefend;
				break;
			}
		}
		
		
		if (mHero.Random(0, 100) < 100 - missRate)
		{
			MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.ToughnessUp, "floating_text_miss"));
			return true;
		}
		return false;
	}

	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}

public class StunExt : HitEffect
{
	public bool hideHero { get { return layout.GetBool("hideHero"); } }
	public EffectPos fxPos{ get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx{ get{ return layout.GetString("fx"); }}
	public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
	public int deltaByLv{ get { return layout.GetInt("deltaByLv"); } }
	public int hitRate { get { return layout.GetInt("hitRate");} }
	public int hitRateByLv { get { return layout.GetInt("hitRateByLv"); } }
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{	
		if (target.state == HeroState.Die) return;
		
		// Uses its own hit roll instead of `_CheckMiss`, and does not check armor.
		if (layout.GetBool("ignoreMiss") || ( _CheckHit() && !IsImunityArmor(target, ImunityTypeExt.Skill2) && !IsImunityArmor(target,ImunityType.NoDuration)))
		{
			var effect = target.AddEffect<Stunned>();
			effect.hideHero = hideHero;
			effect.fxPos = fxPos;
			effect.fx = fx;
			// The duration is not shortened by `_CheckTime`.
			effect.time =  (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
			effect.actor = mHero;
		}
	}
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		// When the action is a `ShootBallExt` whose `stunEffect` is false, this call sets it true
		// and rejects the target. While the flag stays true, later calls fall through to the base
		// test.
		if (mHeroAction is ShootBallExt && ((ShootBallExt)mHeroAction).stunEffect == false) {
			((ShootBallExt)mHeroAction).stunEffect = true;
			return false;
		}
		return base.IsApplicable(attacker, target);
	}
	
	private bool _CheckHit()
	{
		// Example: a `hitRate` of 30 and `hitRateByLv` of 2 at level 5 give 40, so the stun lands
		// when `Random(0, 100)` is under 40.
		int rate = hitRate + hitRateByLv * mHeroAction.levelIndex;
		return mHero.Random(0, 100) < rate;
	}
}
