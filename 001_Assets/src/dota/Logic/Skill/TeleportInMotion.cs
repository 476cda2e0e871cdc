/*
 * Teleport that starts the attack animation first and jumps while it plays. After approachDelay
 * the caster becomes Unreachable, hides, and is placed behind targets[0] or approachDistance
 * ahead. After approachTime it reappears and applies the effect after fxDelay. After waitDelay it
 * can hide again and return home, and the whole jump is skipped after a forced quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class TeleportInMotion : HeroAction
{
	// Property start --------------------------
	private float _fxDelay { get {return layout.GetInt("fxDelay") * 0.01f;} }
	public string fx { get{return layout.GetString("fx");} }
	private float _approachDelay { get{return layout.GetInt("approachDelay") * 0.01f;} }
	private float _approachTime { get {return layout.GetInt("approachTime") * 0.01f;} }
	private float _approachDistance { get {return layout.GetInt("approachDistance") * 0.01f;} }
	public string approachFX { get {return layout.GetString("approachFX");} }
	public string retrieveFX { get {return layout.GetString("retrieveFX");} }
	private float _waitDelay { get {return layout.GetInt("waitDelay") * 0.01f;} }
	// Property end ----------------------------
	
	#region Attack
	private void _OnFX(Hero target)
	{
		if(fx != null)
		{
			_BuildDMoveEffect(fx, mHero.position);
		}
		ApplyEffect(target);
	}
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
		if(targets.Count > 1)
		{
			Debug.LogError("错误：TeleportInMotion不支持多重施法");
		}
		_SuperActionPause(targets);
		mHero.SetAnimation(mHeroAnimation);
		yield return StartCoroutine(WaitForSuperAction(_approachDelay));
		if(!forceQuit)
		{
			if(approachFX != null)
			{
				mHero.AddHeroFX(approachFX, EffectPos.MID);
			}
			Unreachable invincible = mHero.AddEffect<Unreachable>();
			mHero.SetAnimationActive(false);
		
			Vector3 homePosition = mHero.matchObject.position;
			Vector3 toPosition = homePosition;
			bool isFaceChanged = false;
		
			if(layout.GetBool("isApproachHero"))
			{
				// Lands behind where the target faces: target at x 2 facing left with distance 1
				// puts the caster at 3.
				if(targets[0].isFacingRight)
				{
					toPosition.x = targets[0].position.x - _approachDistance;
				}
				else
				{
					toPosition.x = _approachDistance + targets[0].position.x;
				}
				// When caster and target face opposite ways the caster turns, so it ends up behind
				// the target and facing it.
				if(targets[0].isFacingRight && !mHero.isFacingRight || !targets[0].isFacingRight && mHero.isFacingRight)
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
		
			yield return StartCoroutine(WaitForSuperAction(_approachTime, false));
			
		    MatchBehavior.Destroy(invincible);
		    mHero.SetAnimationActive(true);
		
		    // The effect timer runs in parallel, and waitDelay is counted from the reappearance.
		    StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0], false));
			yield return StartCoroutine(WaitForSuperAction(_waitDelay, false));
			
		    if(layout.GetBool("isReturn"))
		    {
			    invincible = mHero.AddEffect<Unreachable>();
			    mHero.SetAnimationActive(false);
			    yield return StartCoroutine(WaitForSuperAction(_approachTime, false));
			    mHero.matchObject.position = homePosition;
				if(isFaceChanged)
				{
					mHero.TurnFace();
				}
			    if(retrieveFX != null)
			    {
			        mHero.AddHeroFX(retrieveFX, EffectPos.MID);
			    }
			    // Animation speed is set to the hero's attack speed before the animation is shown
			    // again.
			    mHero.SetAnimationTimeScale(mHero.attackTimeScale);
			    mHero.SetAnimationActive(true);
			    MatchBehavior.Destroy(invincible);
		    }
		}
	}
	#endregion
}
