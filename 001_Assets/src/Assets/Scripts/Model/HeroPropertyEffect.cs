/*
 * Stat modifier bound to an actor. It adds a flat value to one property through the virtual Change
 * overloads, can tint the actor's display, and shows an effect whose id is kept so it can be
 * released. _Start does four things: it drops its own visual if a sibling already shows the same
 * one, applies the tint, schedules disposal when lifeTime is positive, and subscribes to the
 * actor's die event. _Destroy unsubscribes, clears actor and releases the visual. Subclasses
 * override Change to alter how the value applies.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroPropertyEffect : HeroEffect
{
    
    public Hero actor;
    public Hero attacker;
    public bool canOverlap;
    public string fx;
   
    public HeroProperty property;
    public int value;

    public bool isDestroyWhenHeroDie = false;
    public bool isDestroyWhenActorDie = false;
    public bool isOneTurn = true;
    public bool canChangeSingleToAoe = false;
    public float lifeTime = -1;
   
    WaitForSuperAction _waiter;

    public Color color = Color.white;

	/// <summary>
	/// Id returned by AddHeroFX; Recycle pushes an FFXDie frame record carrying it.
	/// </summary>
	int _fxID;
	
    protected override void _Start()
    {
		base._Start();
        List<HeroPropertyEffect> heroPropertyEffects = GetComponents<HeroPropertyEffect>();
        foreach (var item in heroPropertyEffects)
        {
            // If another instance on the same object already uses this effect name, this one shows
            // nothing, so stacked copies display a single visual.
            if (item != this && item.fx == fx)
			{
			    fx = string.Empty;	
				break;
			}
        }
    	bcm = isDestroyWhenHeroDie;
		bcn = isOneTurn;

        // Color.black means no tint. The tint is applied only while the actor's animationColor is
        // white, so an actor that is already tinted keeps its earlier tint.
        if (color != Color.black && actor != null && actor.animationColor == Color.white)
        {
            DHero dHero = DisplayManager.instance.GetHero(actor);
            if(dHero!=null)
                dHero.SetAnimationColor(color);
        }

        // A lifeTime of zero or less (the default is -1) schedules no expiry; the effect then ends
        // through the die handler or other destruction.
        if (lifeTime > 0)
        {
            WaitForSuperAction.Do(this, lifeTime, delegate() { _Dispose(); });
        }
		
		if (actor != null)
		{
			_fxID = actor.AddHeroFX(fx, fxPos, attacker, true, false);
		}

        if (actor != null)
        {

            actor.die += new Hero.HeroEventHandler(actor_die);
        }
    }
    void actor_die()
    {
        // With isDestroyWhenActorDie false, the effect outlives its actor's death.
        if (isDestroyWhenActorDie)
        {
            Recycle();
            MatchBehavior.Destroy(this); 
        }
    }
    protected void _Dispose()
    {
        // On timed disposal, any non-black tint is reset to white on the actor's display.
        if (color != Color.black)
        {
            DHero hero = DisplayManager.instance.GetHero(actor);
            if(hero!=null)
                hero.SetAnimationColor(Color.white);
        }
        Recycle();
        MatchBehavior.Destroy(this);
    }
    /// <summary>
    /// Adds value only for the matching property: +15 on a base of 100 gives 115; any other
    /// property returns the input.
    /// </summary>
    virtual public int Change(HeroProperty property, int value)
    {
        if(this.property == property)
        {
            return value + this.value;
        }
        return value;
    }

    virtual public float Change(HeroProperty property, float value)
    {
        if(this.property == property)
        {
            return value + this.value;
        }
        return value;
    }
	
	protected void Recycle()
	{
		MatchManager.instance.PushFrameData(new FFXDie(_fxID)); 
	}

	protected override void _Destroy()
	{
	    if (actor != null) 
        {
            actor.die -= new Hero.HeroEventHandler(actor_die);
        }
        actor = null;
		Recycle();
		base._Destroy();
	}
}
