/*
 * Performs either a projectile attack or a close-range hit, chosen by the caster's current
 * heroStage, which is read fresh on each use. Attack schedules the mode's attack after that mode's
 * delay and waits on that mode's animation. Far mode spawns one moving projectile per confirmed
 * target. Near mode hits targets one at a time with a pause between them, optionally splashing to
 * nearby heroes. Both modes stop at the first target that ConfirmTarget rejects. A stage that is
 * neither mode plays nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 可远中两种模式的英雄
/// </summary>
public class AttackModeByHeroStage : HeroAction
{

	private float _nearModeRadius { get { return layout.GetInt("radius") * 0.01f; } }		// 中距离模式爆炸范围
	
	protected float _applyInterval { get { return layout.GetInt("applyInterval") * 0.01f; } }

	public float _farFxDelay { get { return layout.GetInt("_farFxDelay") * 0.01f; } }
	public bool _farIsTrack { get { return layout.GetBool("_farIsTrack"); } }
	public float _farSpeed { get { return layout.GetInt("_farSpeed") * 0.01f; } }
	public HeroAnimation _nearHeroAnimation { get { return (HeroAnimation)layout.GetEnum("_nearHeroAnimation"); } }
	public HeroAnimation _farHeroAnimation { get { return (HeroAnimation)layout.GetEnum("_farHeroAnimation"); } }
	public Vector3 _farFxPosOffset { get { return layout.GetVector3("_farFxPosOffset"); } }
	public string _nearFx { get { return layout.GetString("_nearFx"); } }
	public string _farFx { get { return layout.GetString("_farFx"); } }
	public float _nearAttackDistance { get { return layout.GetInt("nearAttackDistance") * 0.01f; } }
	public float _farModeDelay { get { return layout.GetInt("_farModeDelay") * 0.01f; } }
	public float _nearModeDelay {get{return layout.GetInt("_nearModeDelay") * 0.01f; }}

	public override int actionRange
	{
		get
		{
			Herostage _herostage = mHero.heroStage;
			switch (_herostage)
			{
				case Herostage.NEARMODE:
					// Near mode returns the raw layout integer rather than the hundredths-scaled
					// _nearAttackDistance; every other stage uses the base range.
					return layout.GetInt("nearAttackDistance");
				case Herostage.FARMODE:
					return base.actionRange;
				default:
					return base.actionRange;
			}
		}
	}

	protected override IEnumerator Attack(List<Hero> targets)
	{

		Herostage _herostate = mHero.heroStage;

		switch (_herostate)
		{
			case Herostage.NEARMODE:
				// The hit is not tied to the animation: it fires after _nearModeDelay, while the
				// animation is awaited separately.
				StartCoroutine(WaitForSuperAction(_nearModeDelay, _NearModeAttack, targets, true));
				yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(_nearHeroAnimation, false), false));
				break;
			case Herostage.FARMODE:
				StartCoroutine(WaitForSuperAction(_farModeDelay, _FarModeAttack, targets, true));
				yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(_farHeroAnimation,false), false));
				break;
		}

		yield return null;
	}

	//远距离攻击方式
	protected void _FarModeAttack(List<Hero> targets)
	{
		StartCoroutine(_ApplyFarModeFX(targets));
	}
	//近距离攻击方式
	protected void _NearModeAttack(List<Hero> targets)
	{
		StartCoroutine(_ApplyNearModeFX(targets));
	}
	//披着应用_FarModeAttack攻击方式时触发的子弹效果
	private IEnumerator _ApplyFarModeFX(List<Hero> targets)
	{
		yield return StartCoroutine(WaitForSuperAction(_farFxDelay, true));
		if (!forceQuit)
		{
			for (int i = 0; i < targets.Count; i++)
			{
				// This uses break, not continue, so once a target fails confirmation no later
				// target gets a projectile.
				Hero target = ConfirmTarget(targets[i]);

				if (target == null)
				{
					break;
				}

				// The offset is mirrored for a left-facing caster, so (0.5, 1, 0) becomes (-0.5,
				// 1, 0).
				Vector3 offset = _farFxPosOffset;
				if (!mHero.isFacingRight)
				{
					offset.x *= -1;
				}

				MatchObject mo = _BuildMFX(_farFx);
				// The projectile is registered with MatchManager before it is placed at the
				// caster. It is then set moving toward the target's current position at _farSpeed.
				MatchManager.instance.AddMatchObject(mo);
				mo.position = mHero.position + offset;
				Liner liner = mo.AddComponent<Liner>();
				liner.Init(this);
				liner.MoveTo(target, target.position, _farSpeed, 100);
			}
		}
	}
	

	//披着应用_NearModeAttack攻击方式时触发的碰撞效果
	private IEnumerator _ApplyNearModeFX(List<Hero> targets)
	{
		if (!forceQuit)
		{
			foreach (Hero tTarget in targets)
			{
				Hero target = ConfirmTarget(tTarget);

				//如果没有命中，停止循环
				if (target == null)
				{
					break;
				}
				//调用自身命中杀敌函数
				_ApplyEffect(target);

				//等待技能的最大间隔时间
				yield return (WaitForSuperAction(_applyInterval, false));

				//如果被技能打断，停止循环
				if (forceQuit)
				{
					break;
				}
			}
		}
	}

	private void _ApplyEffect(Hero target)
	{

		// Once the current order is over, or during replay, nothing is pushed and no hit fx is
		// shown.
		if (mHero.dotaProxy.isCurrentOrderOver)
		{
			return;
		}

		if (mHero.dotaProxy.isReplay)
		{
			return;
		}

		// A radius of 0 means a single target: only that target gets _nearFx. Any other radius
		// splashes, showing hitFX on each hero that _GetCollaterals finds.
		if (_nearModeRadius != 0)
		{
			List<Hero> _collaterals = _GetCollaterals(target);

			foreach (Hero h in _collaterals)
			{
				h.AddHeroFX(hitFX, EffectPos.ORIGIN);
			}
			MatchManager.instance.match.PushEffects(this, _collaterals, 100, mHero.randomIndex);
		}
		else
		{
			target.AddHeroFX(_nearFx, EffectPos.ORIGIN);
			MatchManager.instance.match.PushEffects(this, new List<Hero>() { target }, 100, mHero.randomIndex);
		}
	}

	/// <summary>
	/// 获得受击目标
	/// </summary>
	private List<Hero> _GetCollaterals(Hero target)
	{
		List<Hero> targets = new List<Hero>();
		if (target == null)
		{
            // A null target gives an empty list, so the splash pushes effects on nobody.
            return targets;
		}
		// Distance is measured on x only. With a radius of 150 (1.5 units), a hero at x 2.0 is
		// caught by a target at x 1.0 whatever their heights, but actionTarget must still confirm
		// each hero.
		Hero.allHeros.ForEach(delegate(Hero h)
		{
			//小于攻击范围内攻击分类前的英雄
			if (Mathf.Abs(h.position.x - target.position.x) < _nearModeRadius && actionTarget.IsConfirmTarget(target, h))
			{
				targets.Add(h);
			}
		});
		return targets;
	}
}
