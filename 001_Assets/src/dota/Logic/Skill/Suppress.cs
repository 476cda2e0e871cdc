/*
 * Skill that pushes targets in sequence. Attack pauses other heroes, plays the hero animation, and
 * after fxDelay runs the hit chain in parallel. The chain can deal a front hit to every legal
 * non-own hero ahead. It then hits each target in turn, can launch the last target up and down,
 * and can deal repeated extra hits to that target. Each hit on a hero without suppress immunity
 * moves the target, and optionally the caster, by suppressDistance in the attacker's facing
 * direction, with the target clamped to the field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class Suppress : HeroAction
{
	/// <summary>
	/// Half width of the field in world x; pushed targets are clamped to the range -10.5 to 10.5.
	/// </summary>
	const float _battleScreenWidth = 10.5f;
	// Property start --------------------------
	public bool canForceQuit { get { return layout.GetBool("canForceQuit"); } }
	/// <summary>
	/// Layout times and distances are stored in hundredths, so 50 becomes 0.5.
	/// </summary>
	protected float _applyInterval{ get { return layout.GetInt("applyInterval") * 0.01f; } }
	private float _hitDelay { get { return layout.GetInt("hitDelay") * 0.01f; } }
	private float _fxDelay { get{return layout.GetInt("fxDelay")*0.01f;} }
	public string fx { get{return layout.GetString("fx");} }
	public bool fxOnTarget{get{return layout.GetBool("fxOnTarget");}}
	public Vector3 fxOffset{get{return layout.GetVector3("fxOffset");}}
	private float _suppressDistance{get{return layout.GetInt("suppressDistance")*0.01f;}}
	public int suppressDamageRate{get{return layout.GetInt("suppressDamageRate");}}
	// Property end ----------------------------
	
	#region Attack
	private void _OnFX(List<Hero> targets)
	{
		if(!string.IsNullOrEmpty(fx) && !fxOnTarget)
		{
			// The offset is authored for a right-facing hero and is mirrored on x when the hero
			// faces left.
			Vector3 offset = fxOffset;
			if(!mHero.isFacingRight)
			{
				offset.x *= -1.0f;
			}
			_BuildDMoveEffect(fx, mHero.position + offset);
		}
		StartCoroutine(_ApplyFX(targets));
	}
	
	private IEnumerator _ApplyFX(List<Hero> targets)
	{
		if(layout.GetBool("isFrontDamageMode"))
		{
			yield return StartCoroutine(WaitForSuperAction(layout.GetInt("frontDamageDelay") * 0.01f));
			// Front damage is skipped in replays and after a forced quit.
			if(!mHero.dotaProxy.isReplay && !forceQuit)
			{
				List<Hero> tgts = new List<Hero>();
				for(int i = 0; i < Hero.allHeros.Count; i++)
				{
					var item = Hero.allHeros[i];
					if(!item.isMine 
					&& ((mHero.isFacingRight && item.position.x > mHero.position.x)
					|| (!mHero.isFacingRight && item.position.x < mHero.position.x))
                    && actionTarget.IsLegalTarget(item))
					{
						tgts.Add(item);
					}
				}
				MatchManager.instance.match.PushEffects(this, tgts, layout.GetInt("frontDamageMagnify"), mHero.randomIndex);
			}
		}
		if(!forceQuit)
		{
			yield return StartCoroutine(WaitForSuperAction(_hitDelay));
		}
		if(!forceQuit)
		{
			// Magnify is a percentage that grows per target: with suppressDamageRate 20, three
			// targets are hit at 100, 120 and 140.
			int magnify = 100;
			for(int i = 0; i < targets.Count; ++i)
			{
				Hero target = ConfirmTarget(targets[i]);
				// A target that can no longer be confirmed ends the whole chain, not just this
				// hit.
				if(target == null)
		        {
			        break;
		        }
		        if(!string.IsNullOrEmpty(fx)  && fxOnTarget)
				{
					Vector3 offset = fxOffset;
					if(!mHero.isFacingRight)
					{
						offset.x *= -1.0f;
					}
					_BuildDMoveEffect(fx, target.position + offset);
				}
				ApplyEffect(target, magnify);
				yield return StartCoroutine(WaitForSuperAction(_applyInterval, canForceQuit));
				if(canForceQuit && forceQuit)
		        {
			        break;
				}
				magnify += suppressDamageRate;
			}
		}
		Hero lastTarget = null;
		if(layout.GetBool("isAssaultMode"))
		{
			if(!forceQuit)
			{
				yield return StartCoroutine(WaitForSuperAction(layout.GetInt("assaultDelay") * 0.01f));
			}
			if(!forceQuit)
			{
				// The assault stage lifts the last target in the list.
				lastTarget = ConfirmTarget(targets[targets.Count - 1]);
				if(lastTarget != null)
				{
					_UpDown(lastTarget);
				}
			}
		}
		if(layout.GetBool("isExtDamageMode"))
		{
			if(!forceQuit)
			{
			    yield return StartCoroutine(WaitForSuperAction(layout.GetInt("extDamageDelay") * 0.01f));
			}
			if(!forceQuit)
			{
				// Reuses the assault target when there was one, so both stages hit the same hero.
				if(lastTarget == null)
				{
					lastTarget = ConfirmTarget(targets[targets.Count - 1]);
				}
				if(lastTarget != null)
				{
					for(int i = 0; i < layout.GetInt("extDamageCount"); ++i)
					{
						// Each extra hit uses 100 plus extDamageMagnify, e.g. 150 when that value
						// is 50.
						ApplyEffect(lastTarget, 100 + layout.GetInt("extDamageMagnify"), true);
						yield return StartCoroutine(WaitForSuperAction(layout.GetInt("extDamageInterval") * 0.01f, canForceQuit));
						if(canForceQuit && forceQuit)
		                {
			                break;
						}
					}
				}
			}
		}
	}
	
	private void _UpDown(Hero target)
	{
		CannotAction cannotAction = mHero.AddEffect<CannotAction>();
		Vector3 upPos = layout.GetVector3("upPos");
		if(mHero.canUp)
		{
			// When the caster's canUp is set, the lift has no height.
			upPos.y = 0;
		}
		Vector3 dropPos = layout.GetVector3("dropPos");
		if(!mHero.isFacingRight)
		{
			upPos.x *= -1;
			dropPos.x *= -1;
		}
		float upTime = layout.GetInt("upTime") * 0.01f;
		float waitTime = layout.GetInt("waitTime") * 0.01f;
		float downTime = layout.GetInt("downTime") * 0.01f;
		UpDown op = target.AddEffect<UpDown>();
		op.Init(this);
		Vector3 dropHomePosition = target.matchObject.position + dropPos;
		// The drop lands at ground level (y 0). When downTime is zero or less, the fall takes
		// upTime instead.
		op.Do(
			target.matchObject.position + upPos,
			new Vector3(dropHomePosition.x, 0, dropHomePosition.z),
			upTime,
			waitTime,
			layout.GetInt("downTime") > 0 ? downTime : upTime,
			cannotAction
		);
		
		// The effect lands on the target once upTime has passed.
		StartCoroutine(WaitForSuperAction(upTime, _ApplyEffect, target, false));
	}
	
	private void _ApplyEffect(Hero target)
	{
		ApplyEffect(target, true);
	}
	
	protected override void _ApplySingleEffect(Hero attacker, Hero target, int discount)
	{
		bool hasImmunity = false;
		List<ImunityArmor> armors = target.GetComponents<ImunityArmor>();
		for(int i = 0; i < armors.Count; i++)
		{
			hasImmunity = hasImmunity || armors[i].IsImunity(ImunityTypeExt.Supress);
		}
		if(!hasImmunity)
		{
			// The caster moves from its own position and the target from its own, both by the same
			// distance.
			Vector3 homePosition = mHero.matchObject.position;
			Vector3 toPosition = target.matchObject.position;
			if(attacker.isFacingRight)
			{
			    homePosition.x += _suppressDistance;
				toPosition.x += _suppressDistance;
			}
			else
			{
			    homePosition.x -= _suppressDistance;
				toPosition.x -= _suppressDistance;
			}
			// Example: a target at x 10 pushed right by 1 ends at 10.5.
			toPosition.x = (toPosition.x <= -_battleScreenWidth)? -_battleScreenWidth:toPosition.x;
			toPosition.x = (toPosition.x >= _battleScreenWidth)? _battleScreenWidth:toPosition.x;
			if(layout.GetBool("selfMoving"))
			{
				mHero.matchObject.position = homePosition;
			}
			target.matchObject.position = toPosition;
		}
		// Base damage applies even when the push was blocked by immunity.
		base._ApplySingleEffect(attacker, target, discount);
	}
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
		// The effect timer runs alongside the animation; only the animation is awaited.
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets, true));
		_SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation), true));
	}
	#endregion
}
