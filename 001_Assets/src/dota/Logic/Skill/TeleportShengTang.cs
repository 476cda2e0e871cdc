/*
 * Teleport strike with an area hit. It pauses others, waits 0.5 s, and hides as Unreachable for
 * approachTime. It lands on the far side of targets[0] (near side if off screen), facing it.
 * During the attack animation it hits the target after fxDelay, and every legal hero within
 * aoeRadius on x after fxDelayAoe. It then hides again and returns home.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class TeleportShengTang : HeroAction
{
	// Property start --------------------------
	private float _fxDelay { get{return layout.GetInt("fxDelay")*0.01f;} }
	private float _fxDelayAoe { get{return layout.GetInt("fxDelayAoe")*0.01f;} }
	private float _approachTime { get {return layout.GetInt("approachTime") * 0.01f; } }
	private float _approachDistance { get{ return layout.GetInt("approachDistance") * 0.01f; } }
	public string approachFX { get{return layout.GetString("approachFX");} }
	public EffectPos approachFXPosition{get{return (EffectPos)layout.GetEnum("approachFXPosition");}}
	public string retrieveFX { get{return layout.GetString("retrieveFX");} }
	public EffectPos retrieveFXPosition{get{return (EffectPos)layout.GetEnum("retrieveFXPosition");}}
	private int _aoeMaginify{get{return layout.GetInt("aoeMaginify");}}
	/// <summary>
	/// Unlike the other layout distances, aoeRadius is not divided by 100 and is used as a raw
	/// world distance.
	/// </summary>
	private int _aoeRadius{get{return layout.GetInt("aoeRadius");}}
	// Property end ----------------------------
	
	#region Attack
	private void _OnFXAoe(Hero target)
	{	
	    List<Hero> tgts = new List<Hero>();
		for(int i = 0; i < Hero.allHeros.Count; ++i)
		{
			Hero hero = Hero.allHeros[i];
	        if(actionTarget.IsLegalTarget(hero))
	        {
		        // Example: target at x 3 with radius 2 hits legal heroes from x 1 to 5, ends
		        // included.
		        if(Mathf.Abs(hero.position.x - target.position.x) <= _aoeRadius)
		        {
			        ApplyEffect(hero, _aoeMaginify);
		        }
	        }
		}
	}
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
		// Saved first, because the caster always returns here after the strike.
		Vector3 homePosition = mHero.matchObject.position;
		_SuperActionPause(targets);
	    yield return WaitForSuperAction(0.5f);
		
		if(targets.Count > 1)
		{
			Log.Error("错误：Teleport不支持多重施法");
		}
		
		if(mHero.state == HeroState.DEAD)
		{
			yield break;
		}
		
		if(approachFX != null)
		{
			mHero.AddHeroFX(approachFX, approachFXPosition);
		}
		// Unreachable stays on through the landing and strike and is removed only after the
		// return.
		Unreachable invincible = mHero.matchObject.AddComponent<Unreachable>();
		mHero.SetAnimationActive(false);
		
		yield return StartCoroutine(WaitForSuperAction(_approachTime));
		
		Vector3 toPosition = homePosition;
		bool isFaceChanged = false;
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
		// Together the cases mean the caster faces away from the target after landing; it then
		// turns, and the return turns back.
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
		
		mHero.matchObject.position = toPosition;
		mHero.SetAnimationActive(true);
		
		// Both timers start together. If targets[0] is legal it lies inside the radius, so it is
		// hit by both the single and the area hit.
		StartCoroutine(WaitForSuperAction(_fxDelay, ApplyEffect, targets[0], false));
		StartCoroutine(WaitForSuperAction(_fxDelayAoe, _OnFXAoe, targets[0], false));
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation), true));
		
		if(retrieveFX != null)
		{
			mHero.AddHeroFX(retrieveFX, retrieveFXPosition);
		}
		mHero.SetAnimationActive(false);
		// The caster stays hidden for approachTime before reappearing at home.
		yield return StartCoroutine(WaitForSuperAction(_approachTime));
		mHero.matchObject.position = homePosition;
		if(isFaceChanged)
		{
			mHero.TurnFace();
		}
		mHero.SetAnimationActive(true);
		MatchBehavior.Destroy(invincible);
	}
	#endregion
}
