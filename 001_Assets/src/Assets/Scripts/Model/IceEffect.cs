/*
 * Status effect that adds a flat value to one property through Change and shows an effect on the
 * actor. Every half unit of scaled match time it checks the actor's health; once the health
 * percent falls below deathPercent, it plays icefx through the assigned HeroAction and destroys
 * itself. A positive lifeTime schedules disposal and also limits the checking loop. The effect
 * also ends on the actor's death when isDestroyWhenActorDie is set.
 */
using UnityEngine;
using System.Collections;

public class IceEffect : HeroEffect
{
	public Hero attacker;
    public Hero actor;
    public float deathPercent;
    public string fx;
    public string icefx;
    public HeroProperty property;
    public int value;

    public bool isDestroyWhenActorDie = false;

    public float lifeTime = -1;

    WaitForSuperAction waiter;
    public HeroAction HeroAction;
    float time = 0;

    protected override void _Start()
    {
        base._Start();
        if (lifeTime > 0)
        {
            WaitForSuperAction.Do(this, lifeTime, delegate() { _Dispose(); });
        }
        actor.AddHeroFX(fx, fxPos, attacker, true, false);
        StartCoroutine(IceToDeath());
        if (actor != null)
        {

            actor.die += new Hero.HeroEventHandler(actor_die);
        }
    }

    IEnumerator IceToDeath()
    {
        // With the default lifeTime of -1, the condition is false at the start, so no health check
        // ever runs.
        while (time <= lifeTime)
        {
            float tempTime=0;
            while (true)
            {
                yield return null;
                // Frame time is scaled by mHero's animationTimeScale; at scale 0.5, one tick takes
                // more than one unit of match time.
                tempTime += MatchManager.instance.deltaTime * mHero.animationTimeScale;
                if (tempTime > 0.5f)
                { 
                    break;
                }
            }
            // time advances by exactly 0.5 per tick, even when tempTime went past 0.5.
            time += 0.5f;
            // Example: health 29 of maxHealth 100 gives 29, which is below a deathPercent of 30
            // and triggers.
            if (actor.health * 100 / actor.maxHealth < deathPercent)
            {
                    // HeroAction must be assigned by whoever creates the effect; it is only read
                    // here.
                    HeroAction.addFx(icefx, actor);
                    _Dispose();
            }
        }
    }
   void actor_die()
   {
       if (isDestroyWhenActorDie)
       {
           MatchBehavior.Destroy(this);
       }
   }
    protected void _Dispose()
    {
        MatchBehavior.Destroy(this);
    }
    public int Change(HeroProperty property, int value)
    {
        if (this.property == property)
        {
            return value + this.value;
        }
        return value;
    }

    public float Change(HeroProperty property, float value)
    {
        if (this.property == property)
        {
            return value + this.value;
        }
        return value;
    }


    protected override void _Destroy()
    {
        if (actor != null)
        {
            actor.die -= new Hero.HeroEventHandler(actor_die);
        }
        actor = null;
        base._Destroy();
    }
}
