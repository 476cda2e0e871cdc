/*
 * Base for hit effects whose settings are read from a layout object by key on every property
 * access. Apply runs a before-hook for the single target, possibly after a delay, then the
 * subclass's _Apply if there is an attacker, then an after-hook. The owning HeroAction on the same
 * object, and its hero, are looked up on first use and cached until _Destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PartialHitEffect : MatchBehavior
{
	public Dynamic_MonoBehaviour layout;
	
	private HeroAction _mHeroAction;
	private Hero _mHero;
	
	public string name { get { return gameObject.name; } }

	public string unitHitFX { get { return layout.GetString("unitHitFX"); } }

	public EffectPos hitFxPos { get { return (EffectPos)layout.GetEnum("hitFxPos"); } }

	/// <summary>
	/// Stored in hundredths: a layout value of 50 gives 0.5.
	/// </summary>
	public float delay { get { return layout.GetInt( "delay") * 0.01f; } }
	
	public HitTargetType hitTargetType { get { return (HitTargetType)layout.GetEnum("hitTargetType"); } }

	public bool isHitEffect { get { return layout.GetBool("isHitEffect"); } }
	
	public void Apply(Hero attacker, Hero target, int discount)
	{
		// With a positive delay, the before-hook is started as a coroutine and Apply returns
		// straight away, so _Apply and _AfterApply run before the delayed hook.
		BeforeApply(attacker, new List<Hero> { target });
		if (attacker != null)
		{
			// With a null attacker, only the two hooks run.
			_Apply(attacker,  target,  discount);
		}
		_AfterApply(attacker, new List<Hero> { target });
	}
	
	virtual protected void _Apply(Hero attacker, Hero target, int discount) {}

	virtual public bool IsApplicable(Hero attacker, Hero target)
    {
       return (attacker != null);
    }

	protected HeroAction mHeroAction
	{
		get
		{
			if (_mHeroAction == null)
			{
				_mHeroAction = GetComponent<HeroAction>();
			}
			return _mHeroAction;
		}
	}

	protected Hero mHero
	{
		get
		{
			if (_mHero == null)
			{
				_mHero = mHeroAction.mHero;
			}
			return _mHero;
		}
	}

	protected override void _Destroy()
	{
		_mHeroAction = null;
		_mHero = null;
	}

    public void BeforeApply(Hero attacker, List<Hero> targets)
	{
		if (delay > 0)
		{
            StartCoroutine(_DelayBeforeApply( attacker,  targets));
		}
		else
		{
			_BeforeApply(attacker, targets);
		}
	}

    IEnumerator _DelayBeforeApply(Hero attacker, List<Hero> targets)
	{
		// The third argument is the owning action's isPausing, or false when there is no action.
		yield return WaitForSuperAction.Do(this, delay, mHeroAction != null && mHeroAction.isPausing);
		_BeforeApply(attacker, targets);
	}
	
	virtual protected void _BeforeApply(Hero attacker, List<Hero> targets) { }

	virtual protected void _AfterApply(Hero attacker, List<Hero> targets) { }
}
