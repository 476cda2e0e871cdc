/*
 * Pauses and resumes a hero effect's particles together with the global HeroAction pause events.
 * It subscribes when a hero is bound and unsubscribes when the hero is cleared, through the HeroFX
 * hooks. It works on the particleSystem property when that is set, and otherwise on every
 * ParticleSystem in its children.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class HeroParticleSystem : HeroFX
{
	protected DotaProxy _dotaProxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		}
	}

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
	
	void HeroAction_afterAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
	{
		// Particles resume only once no action anywhere is still pausing.
		if (HeroAction.isAnyPausing)
		{
			return;
		}

		if (particleSystem != null)
		{
			if (particleSystem.isPaused)
			{
				// Play(true) also resumes the child systems.
				particleSystem.Play(true);
			}
		}
		else
		{
			foreach (var singleParticleSystem in GetComponentsInChildren<ParticleSystem>())
			{
				if (singleParticleSystem.isPaused)
				{
					singleParticleSystem.Play();
				}
			}
		}
	}
	
	void HeroAction_beforeAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
	{
		if (mHero == null)
		{
			Debug.LogError("错误：mHero为空，但HeroAction_beforeAnyPause却存在：");
			return;
		}

		// An effect whose hero's own action is pausing keeps playing.
		if (mHero.mAction != null && mHero.mAction.isPausing)
		{
			return;
		}
		// Effects of a hero doing a super action on the attacker's team keep playing through the
		// pause.
		if (mHero.mAction != null && mHero.mAction.isSuperAction && mHero.realTeamID == attacker.realTeamID)
		{
			return;
		}

		if (particleSystem != null)
		{
			if (particleSystem.isPlaying)
			{
				particleSystem.Pause(true);
			}
		}
		else
		{
			// With no particleSystem on this object, each child system that is playing is paused
			// on its own.
			foreach (var singleParticleSystem in GetComponentsInChildren<ParticleSystem>())
			{
				if (singleParticleSystem.isPlaying)
				{
					singleParticleSystem.Pause();
				}
			}
		}
	}
}
