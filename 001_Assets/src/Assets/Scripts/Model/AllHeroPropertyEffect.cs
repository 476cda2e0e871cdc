/*
 * Keeps a hero-attached stat modifier in a static registry keyed by property for as long as it
 * lives, and adds a flat amount to a queried property value. _Start registers the instance and
 * attaches a persistent effect on the actor, and _Destroy unregisters it. Both Change overloads
 * return the input untouched unless the property matches, the registry holds that property and the
 * target passes the owning hero's legal-target check.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllHeroPropertyEffect : HeroEffect
{
	public static Dictionary<HeroProperty, List<AllHeroPropertyEffect>> allEffects = new Dictionary<HeroProperty, List<AllHeroPropertyEffect>>();
	public  string fx;
	public HeroProperty property;
	public int value;
	public Hero actor;
    public  LegalTargetType legalTargetType;
    /// <summary>
    /// Built from legalTargetType on the first read of legal and cached, so legalTargetType must be
    /// set before the first Change call; later changes to that field are not picked up.
    /// </summary>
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

    protected override void _Start()
    {
    	base._Start();
    	bcn = false;
    	if (!allEffects.ContainsKey(property))
    	{
    		allEffects.Add(property, new List<AllHeroPropertyEffect>());
    	}
    	allEffects[property].Add(this);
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

	/// <summary>
	/// Example: with value 10 and an incoming 50 for the same property on a legal target, returns
	/// 60; any other property returns 50 unchanged.
	/// </summary>
	public int Change(HeroProperty property, int value, Hero target)
	{
		if (property == this.property && allEffects.ContainsKey(property) && legal.IsLegal(mHero, target))
		{
			return value + this.value;
		}
		return value;
	}

    /// <summary>
    /// Same rule as the int overload; the int value is added to the float input.
    /// </summary>
    public float Change(HeroProperty property, float value, Hero target)
	{
		if (property == this.property && allEffects.ContainsKey(property) && legal.IsLegal(mHero, target))
		{
			return value + this.value;
		}
		return value;
	}
}
