/*
 * Freezes and resumes this hero's animation around any hero action's pause, through HeroAction's
 * static pause events. Reset subscribes and Clear unsubscribes, so the two calls must pair. Before
 * a pause it turns off the Animator and legacy Animation on the object, or on its children when
 * the object has none. After a pause it turns them back on.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class HeroAnimator : HeroFX
{
	protected DotaProxy _dotaProxy { get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; } }

	protected override void _OnHeroClear()
	{
		HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
	}

	protected override void _OnHeroReset()
	{
		HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause += HeroAction_afterAnyPause;
	}
	
	void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
	{
		// While any pause is still active, the animation stays off.
		if(HeroAction.isAnyPausing){
			return;
		}
		Animator animator = GetComponent<Animator>();
		if(animator != null)
		{
			animator.enabled = true;
		}
		else
		{
			Animator[] animators = GetComponentsInChildren<Animator>();
			for(int i = 0; i < animators.Length; ++i)
			{
				animators[i].enabled = true;
			}
		}
		if(animation != null)
		{
			animation.enabled = true;
		}
		else
		{
			Animation[] anims = GetComponentsInChildren<Animation>();
			for(int i = 0; i < anims.Length; ++i)
			{
				anims[i].enabled = true;
			}
		}
	}

	void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
	{
		// The hero keeps animating if it is pausing itself, or if it runs a super action on the
		// attacker's team.
		if(mHero.mAction != null && mHero.mAction.isPausing){
			return;
		}
		if(mHero.mAction != null && mHero.mAction.isSuperAction && mHero.realTeamID == attacker.realTeamID)
		{
			return;
		}
		Animator animator = GetComponent<Animator>();
		if(animator != null)
		{
			animator.enabled = false;
		}
		else
		{
			Animator[] animators = GetComponentsInChildren<Animator>();
			for(int i = 0; i < animators.Length; ++i)
			{
				animators[i].enabled = false;
			}
		}
		if(animation != null)
		{
			animation.enabled = false;
		}
		else
		{
			Animation[] anims = GetComponentsInChildren<Animation>();
			for(int i = 0; i < anims.Length; ++i)
			{
				anims[i].enabled = false;
			}
		}
	}
}
