/*
 * Base class for moving effects tied to one hero action. Init subscribes to the global pause
 * events, the proxy's order-over and quit events, and the acting hero's death. Any of the last
 * three unsubscribes everything and recycles the object, while pauses disable the component so
 * that its Update stops.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;

public class DMoveEffect : MonoBehaviour
{
	
	#region Field
	
	protected HeroAction _heroAction;
	protected DotaProxy _proxy;
	protected Hero _hero;
	
	#endregion

	#region Method
	
	public void Init(HeroAction heroAction)
	{
		_proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		
		HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause += HeroAction_afterAnyPause;
		_proxy.onCurrentOrderOver += _proxy_onCurrentOrderOver;
		_proxy.onQuit += _proxy_onQuit;
		
		_heroAction = heroAction;
		_hero = heroAction.mHero;
		_hero.die += _hero_die;
	}
	
	private void _proxy_onCurrentOrderOver()
	{
		Unsubscribe();
		Pool.Recycle(gameObject);
	}
	
	private void _proxy_onQuit()
	{
		Unsubscribe();
		Pool.Recycle(gameObject);
	}
	
	private void _hero_die()
	{
		Unsubscribe();
		Pool.Recycle(gameObject);
	}
	
	/// <summary>
	/// Runs before recycling so a pooled object stops reacting to events. OnDestroy repeats the
	/// removals, and removing a handler that is no longer attached does nothing.
	/// </summary>
	private void Unsubscribe()
	{
		_hero.die -= _hero_die;
		HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
		_proxy.onCurrentOrderOver -= _proxy_onCurrentOrderOver;
		_proxy.onQuit -= _proxy_onQuit;
	}
	
	protected virtual void HeroAction_afterAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
	{
		// Re-enables only after the last active pause ends.
		if (HeroAction.isAnyPausing)  
		{
			return;
		}
		enabled = true;
	}

	protected virtual void HeroAction_beforeAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
	{
		// Keeps running while its own action is the one pausing, or during a super action by its
		// own team.
		if (_heroAction != null && _heroAction.isPausing)
		{
			return;
		}
		
		if (_heroAction != null && _heroAction.isSuperAction &&
		    _heroAction.mHero.realTeamID == attacker.realTeamID)
		{
			return;
		}
		enabled = false;
	}
	
	public bool IsLegalAttack(Hero target)
	{
		return _heroAction.IsLegalAttack(target);
	}
	#endregion
	private void OnDestroy()
	{
		_hero.die -= _hero_die;
		HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
		_proxy.onCurrentOrderOver -= _proxy_onCurrentOrderOver;
		_proxy.onQuit -= _proxy_onQuit;
		
		_heroAction = null;
		
		_proxy = null;
		
		_hero = null;
		
		// Subclasses release their own subscriptions in _Destroy.
		_Destroy();
	}
	
	protected virtual void _Destroy()
	{
		
	}
}
