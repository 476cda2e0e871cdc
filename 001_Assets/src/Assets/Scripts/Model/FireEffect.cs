/*
 * On start, attaches a persistent effect to its hero and runs a coroutine. The coroutine gives
 * every living hero of another team within hurtRadius an OnFire effect that carries the damage,
 * effect name, duration and this hero as actor. Targets are picked once, at start, and the
 * coroutine ends after one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class FireEffect : HeroEffect
{
	public float hurtTimer;
    public float hurtRadius;
    public float hurtDamage;
    public string hurtFx;
    public EffectPos hurtFxPos;
	public string fx;
	public EffectPos FxPos;
	public float  maxTime;
	protected override void _Start()
	{
		AddPersistentFX(fx, mHero, false);
		base._Start();
		StartCoroutine(burnHeros());
	}
	protected override void _Destroy()
	{
		base._Destroy(); 
	}

	public IEnumerator burnHeros()
	{
		// Opponents are first copied into a separate list, and OnFire effects are added while
		// iterating that copy rather than Hero.allHeros.
		List<Hero> oppHeroes = new List<Hero>();
		Hero.allHeros.ForEach(
			delegate(Hero h)
            {
                if (h.teamID != mHero.teamID && h.state != HeroState.DIE)
                    oppHeroes.Add(h);
            });
		foreach (Hero oppHero in oppHeroes)
		{
			if (Vector3.Distance(oppHero.position, mHero.position) <= hurtRadius)
			{
				OnFire onFire = oppHero.AddEffect<OnFire>();
				// hurtDamage is truncated toward zero, so 12.9 becomes 12.
				onFire.damage = (int)hurtDamage;
				onFire.fxPos = FxPos;
				onFire.fx = hurtFx;
				onFire.actor = mHero;
				onFire.isDestroyWhenHeroDie = true;
				onFire.time = maxTime;
                onFire.isMagic = true;
			}
		}
		yield return null;
	}
	
}
