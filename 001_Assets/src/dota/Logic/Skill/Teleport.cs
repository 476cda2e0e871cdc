/*
 * Single-target teleport strike. After a 0.5 s wait the caster hides and is Unreachable for
 * approachTime, then reappears beside targets[0] or approachDistance ahead. It then pauses others
 * and plays the attack animation, applying the effect after fxDelay. It can also hide again and
 * return home. Beside a target it lands on the far side unless that point is off screen. With
 * backMode it lands behind where the target faces. It then turns toward the target if needed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class Teleport : HeroAction
{
	// Property start --------------------------
	private float _fxDelay { get{return layout.GetInt("fxDelay")*0.01f;} }
	public string fx { get{return layout.GetString("fx");} }
	private float _approachTime { get {return layout.GetInt("approachTime") * 0.01f; } }
	private float _approachDistance { get{ return layout.GetInt("approachDistance") * 0.01f; } }
	public string approachFX { get{return layout.GetString("approachFX");} }
	public string retrieveFX { get{return layout.GetString("retrieveFX");} }
	public bool isReturn { get{return layout.GetBool("isReturn");} }
	public bool isApproachHero{ get{return layout.GetBool("isApproachHero");} }
	private float _approachOffset{ get{return layout.GetInt("approachOffset") * 0.01f;} }
	public bool backMode{ get{return layout.GetBool("backMode");} }
	// Property end ----------------------------
	
	#region Attack
	private void _OnFX(Hero target)
	{
		if(!string.IsNullOrEmpty(fx))
		{
			if(isApproachHero)
			{
				_BuildDMoveEffect(fx, target.position);
			}
			else
			{
			    _BuildDMoveEffect(fx, mHero.position);
			}
		}
		ApplyEffect(target);
	}
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
	    yield return WaitForSuperAction(0.5f);
		
		// Only targets[0] is used; extra targets just log an error.
		if(targets.Count > 1)
		{
			Debug.LogError("错误：Teleport不支持多重施法");
		}
		
		// A caster that died during the wait does nothing more.
		if(mHero.state == HeroState.DEAD)
		{
			yield break;
		}
		
		if(approachFX != null)
		{
			mHero.AddHeroFX(approachFX, EffectPos.MID);
		}
		Unreachable invincible = mHero.matchObject.AddComponent<Unreachable>();
		mHero.SetAnimationActive(false);
		
		yield return StartCoroutine(WaitForSuperAction(_approachTime));
		
		// Unreachable is removed before landing, so the caster can be hit while it strikes.
		MatchBehavior.Destroy(invincible);
		
		Vector3 homePosition = mHero.matchObject.position;
		Vector3 toPosition = homePosition;
		bool isFaceChanged = false;
		
		if(isApproachHero)
		{
			if(backMode)
			{
				// Example: target at x 2 facing right, distance 1.5, caster lands at 0.5, behind
				// it.
				if(targets[0].isFacingRight)
				{
					toPosition.x = targets[0].position.x - _approachDistance;
				}
				else
				{
					toPosition.x = targets[0].position.x + _approachDistance;
				}
			}
			else
			{
				// Lands past the target from where the caster stood, falling back to the near side
				// when that point is off screen.
				if(homePosition.x < targets[0].position.x)
				{
					toPosition.x = targets[0].position.x + _approachDistance;
					if(!AspectUtility.screenRect.Contains(Camera.main.WorldToScreenPoint(toPosition)))
					{
						toPosition.x = targets[0].position.x - _approachDistance;
					}
				}
				else
				{
					toPosition.x = targets[0].position.x - _approachDistance;
					if(!AspectUtility.screenRect.Contains(Camera.main.WorldToScreenPoint(toPosition)))
					{
						toPosition.x = targets[0].position.x + _approachDistance;
					}
				}
			}
			// Taken together, the four cases mean the caster faces away from the target after
			// landing, whatever way the target faces. isFaceChanged lets the return undo the turn.
			if(
			    (targets[0].isFacingRight && !mHero.isFacingRight && toPosition.x < targets[0].position.x)
			    ||(!targets[0].isFacingRight && mHero.isFacingRight && toPosition.x > targets[0].position.x)
				||(!targets[0].isFacingRight && !mHero.isFacingRight && toPosition.x < targets[0].position.x)
				||(targets[0].isFacingRight && mHero.isFacingRight && toPosition.x > targets[0].position.x)
			 )
			{
				isFaceChanged = true;
				mHero.TurnFace();
			}
		}
		else
		{
			if(mHero.isFacingRight)
			{
				toPosition.x += _approachDistance;
			}
			else
			{
				toPosition.x -= _approachDistance;
			}
		}
		
		mHero.matchObject.position = toPosition;
		mHero.SetAnimationActive(true);
		
		_SuperActionPause(targets);
		
		// The effect timer runs alongside the animation, which is what the action waits on.
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0], false));
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation), true));
		
		if(isReturn)
		{
			invincible = mHero.matchObject.AddComponent<Unreachable>();
		    mHero.SetAnimationActive(false);
		    if(retrieveFX != null)
			{
				mHero.AddHeroFX(retrieveFX, EffectPos.MID);
			}
		    yield return StartCoroutine(WaitForSuperAction(_approachTime));
		    // Restores the position saved before the jump, regardless of where the caster was
		    // pushed meanwhile.
		    mHero.matchObject.position = homePosition;
			if(isFaceChanged)
			{
				mHero.TurnFace();
			}
		    mHero.SetAnimationActive(true);
		    MatchBehavior.Destroy(invincible);
		}
	}
	#endregion
}
