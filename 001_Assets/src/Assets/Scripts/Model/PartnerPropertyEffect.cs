/*
 * Modifier that adds a flat value to one property for its actor and for heroes summoned by that
 * actor. It applies only when the legal-target check passes and the optional delay has passed.
 * Setting property registers the instance in a static registry keyed by property, and _Destroy
 * removes it. _Start runs a coroutine that, after delayTime, marks the effect active and attaches
 * a persistent effect on the actor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PartnerPropertyEffect : HeroEffect
{
	HeroProperty _property;
	public float delayTime = 0;
	public string fx;
	public static Dictionary<HeroProperty, List<PartnerPropertyEffect>> allEffects = new Dictionary<HeroProperty, List<PartnerPropertyEffect>>();
	public HeroProperty property
	{
		get
		{
			return _property;
		}
		// Each assignment adds this instance to the list for the assigned property; _Destroy
		// removes it only from the list for the current property.
		set
		{
			_property = value;
			if (!allEffects.ContainsKey(_property))
			{
				allEffects.Add(_property, new List<PartnerPropertyEffect>());
			}
			allEffects[_property].Add(this);
		}
	}
	public int value;
	public Hero actor;
    public LegalTargetType legalTargetType;
    LegalTargetTypeAdjust _legal;
    public LegalTargetTypeAdjust legal
    {
        get
        {
            if (_legal == null)
            {
                _legal = new LegalTargetTypeAdjust(legalTargetType);
            }
            return _legal;
        }
    }
    public bool toEffect = false;
    protected override void _Start()
    {
        base._Start();
        bcn = false;
       
        StartCoroutine(changeEffect());
    }

    public IEnumerator changeEffect()
    {
        // _HasEffect treats a delayTime of zero or less as active at once, so in that case only
        // the visual waits on this coroutine.
        yield return WaitForSuperAction.Do(this, delayTime);
        toEffect = true;
        AddPersistentFX(fx, actor, false);
    }

	protected override void _Destroy()
    {
		if (allEffects.ContainsKey(property))
		{
			allEffects[property].Remove(this);
		}
		base._Destroy();
	}

	private bool _HasEffect()
	{
		if(delayTime <= 0)
            return true;
        return toEffect;
	}
    
	/// <summary>
	/// Example: with value 20 and an incoming 100 for the same property, returns 120 when the
	/// target is the actor or one of its summons, passes the legal check, and the effect is active.
	/// </summary>
	public int Change(HeroProperty property, int value, Hero target)
	{
		if (property == this.property  && allEffects.ContainsKey(property) && legal.IsLegal(mHero, target) && isPartnerOrSelf(target) 
			&& _HasEffect())
		{
			return value + this.value;
		}
		return value;
	}

	public float Change(HeroProperty property, float value, Hero target)
	{
		if (property == this.property  && allEffects.ContainsKey(property) && legal.IsLegal(mHero, target) && isPartnerOrSelf(target)
            && _HasEffect())
		{
			return value + this.value;
		}
		return value;
	}
    /// <summary>
    /// A summon counts when its Summoned component names this actor. Any other hero matches only if
    /// it is the actor itself.
    /// </summary>
    private bool isPartnerOrSelf(Hero target)
    {
        if (target == actor)
            return true;
        Summoned s = target.GetComponent<Summoned>();
        if (s != null && s.actor == actor)
        {
            return true;
        }
        return false;
    }
    
}
