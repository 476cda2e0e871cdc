/*
 * Two-stroke dash skill whose stroke is picked by _flyForward. The forward stroke flies to the far
 * side of targets[0] (near side if off screen) and pauses others. It spends energy, queues
 * nextSkills and adds an immunity armor if the caster has none. The return stroke flies to a fixed
 * x and removes that armor. During either stroke the caster is Unreachable and hits each legal
 * hero it passes once. _MoveToTargetPosition does the moving after fxDelay while Attack waits for
 * the travel time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class TeleportLanMao : HeroAction
{
	// Property start --------------------------
	public float moveSpeed{get{return layout.GetInt("moveSpeed")*0.01f;}}
	private float _approachDistance{get{return layout.GetInt("approachDistance")*0.01f;}}
	private float _backPosition{get{return layout.GetInt("backPosition")*0.01f;}}
	private int[] nextSkills{get{return layout.GetEnums("nextSkills");}}
	private float _fxDelay{get{return layout.GetInt("fxDelay")*0.01f;}}
	// Property end ----------------------------
	
	private bool _turnFace = false;
	/// <summary>
	/// Starts true and is set false by the forward stroke. It becomes true again after the return,
	/// when the current order ends, or on a forced quit.
	/// </summary>
	private bool _flyForward = true;
	/// <summary>
	/// Heroes already hit during the current stroke, so each is hit at most once per stroke;
	/// cleared when the stroke ends.
	/// </summary>
	private List<Hero> _hasApplyEffectHeroes = new List<Hero>();
	
	protected override void _Start()
	{
		base._Start();
		// Paired with the removal in _Destroy so the handler does not outlive the action.
		mHero.dotaProxy.onCurrentOrderOver += _ResetFlyForward;
	}
	
	protected override void _Destroy()
	{
		mHero.dotaProxy.onCurrentOrderOver -= _ResetFlyForward;
		base._Destroy();
	}
	
	private void _ResetFlyForward()
	{
		_flyForward = true;
	}
	
	protected override void _DescEnergyForSuperAction()
	{
		// Energy is spent only on the forward stroke; the return is free.
		if(_flyForward)
		{
			base._DescEnergyForSuperAction();
		}
	}
	
	public override bool IsRealSuperAcion()
	{
		return false;
	}
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
		Vector3 homePosition = mHero.matchObject.position;
		Vector3 toPosition = homePosition;
		if(_flyForward)
		{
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
		else
		{
			// The return lands at a fixed x: +backPosition for own heroes, -backPosition for the
			// other side.
			toPosition.x = mHero.isMine ? _backPosition : -_backPosition;
		}
		StartCoroutine(_MoveToTargetPosition(homePosition, toPosition, targets[0]));
		if(_flyForward)
		{
		    _SuperActionPause(targets);
		}
		// Example: 6 units at moveSpeed 4 (400 in the layout) gives a 1.5 s wait.
		float delay = Mathf.Abs(homePosition.x - toPosition.x) / moveSpeed;
		yield return StartCoroutine(WaitForSuperAction(delay));
	}
	
	private IEnumerator _MoveToTargetPosition(Vector3 homePosition, Vector3 toPosition, Hero target)
	{
	    yield return StartCoroutine(WaitForSuperAction(_fxDelay));
		bool _moveBack = false;
		if(!forceQuit)
		{
			if(!_flyForward)
			{
			    // On the return, turns first so the caster faces the way it travels.
			    if(mHero.isFacingRight && toPosition.x < homePosition.x || !mHero.isFacingRight && toPosition.x > homePosition.x)
			    {
				    mHero.TurnFace();
			    }
			}
			Unreachable unreachable = mHero.AddEffect<Unreachable>();
			ImunityExtArmor imunityExtArmor = mHero.GetComponent<ImunityExtArmor>();
			if(_flyForward)
			{
				InsertHeroActions insertHeroActions = mHero.AddEffect<InsertHeroActions>();
				insertHeroActions.insertActionList = new List<int>(nextSkills);
				// An armor is created only when the caster has none; whichever armor is held here
				// is destroyed after the return.
				if(imunityExtArmor == null)
				{
			        imunityExtArmor = mHero.AddEffect<ImunityExtArmor>();
			        imunityExtArmor.armor = 0;
			        imunityExtArmor.count = imunityExtArmor.count + 500;
			        imunityExtArmor.lifeTime = 90.0f;
			        imunityExtArmor.addEnergy = 0;
				    imunityExtArmor.extImunity = new int[]{
						99,
			        };
		        }
				_flyForward = false;
			}
			else
			{
				_moveBack = true;
				_flyForward = true;
			}
			mHero.SetAnimation(mHeroAnimation, true);
			float totalTime = Mathf.Abs(toPosition.x - homePosition.x) / moveSpeed;
			float time = 0.0f;
			Vector3 from = homePosition;
			// A forced quit stops the dash where it is.
			while(!forceQuit && time < totalTime)
			{
				// Movement advances only while nothing is pausing, or while this super action runs
				// and the opponent is not pausing; otherwise the caster holds still.
				if(!isAnyPausing || isSuperAction && !isOppPausing)
				{
				    // Time scales with animation speed, so at scale 2 the dash takes half as long.
				    time += MatchManager.instance.deltaTime * mHero.animationTimeScale;
				    mHero.matchObject.position = Vector3.Lerp(from, toPosition, time / totalTime);
					_ApplyEffect();
				}
				yield return null;
			}
			if(_moveBack)
			{
				if(imunityExtArmor != null)
				{
		            MatchBehavior.Destroy(imunityExtArmor);
				}
			}
		    // Together the cases mean the caster ended up facing away from the target; it then
		    // turns around.
		    if((target.isFacingRight && !mHero.isFacingRight && toPosition.x < target.position.x)
			||(!target.isFacingRight && mHero.isFacingRight && toPosition.x > target.position.x)
			||(!target.isFacingRight && !mHero.isFacingRight && toPosition.x < target.position.x)
			||(target.isFacingRight && mHero.isFacingRight && toPosition.x > target.position.x))
		    {
			    _turnFace = true;
		    }
		    else
		    {
			    _turnFace = false;
		    }
			if(!forceQuit && _turnFace)
			{
		        mHero.TurnFace();
			}
			MatchBehavior.Destroy(unreachable);
		}
		_hasApplyEffectHeroes.Clear();
		// A forced quit resets to the forward stroke so the next use starts fresh.
		if(forceQuit)
		{
			_flyForward = true;
		}
	}
	
	/// <summary>
	/// A hero counts as passed when it is behind the caster relative to its facing. Each passed
	/// legal hero is hit once per stroke, and replays skip all hits.
	/// </summary>
	private void _ApplyEffect()
	{
		if(!mHero.dotaProxy.isReplay)
		{
			for(int i = 0; i < Hero.allHeros.Count; i++)
			{
				var item = Hero.allHeros[i];
				if(!((mHero.isFacingRight && item.position.x < mHero.position.x)
				|| (!mHero.isFacingRight && item.position.x > mHero.position.x))) continue;
				if(_hasApplyEffectHeroes.Contains(item)) continue;
				if(actionTarget.IsLegalTarget(item))
				{
					_hasApplyEffectHeroes.Add(item);
					ApplyEffect(item);
				}
			}
		}
	}
}
