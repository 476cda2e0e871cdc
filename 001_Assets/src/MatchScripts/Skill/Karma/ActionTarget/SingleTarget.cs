/*
 * Normally hits just the target, or nothing if the target is Unreachable. When the layout flag is
 * set and some HeroPropertyEffect on the caster sets canChangeSingleToAoe, it instead collects
 * confirmed heroes strictly within radius of the target's x, as AOETarget does.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleTarget : ActionTarget
{
	private float _radius
	{
		get { return layout.GetInt("radius") * 0.01f; }
	}

	#region implemented abstract members of ActionTarget
	protected override List<Hero> _GetCollaterals(Hero target)
	{
		bool canChange = false;
		List<HeroPropertyEffect> effects = mHero.GetComponents<HeroPropertyEffect>();
		foreach (HeroPropertyEffect effect in effects)
		{
			// The loop ORs every effect's flag, so one enabling effect is enough.
			canChange = canChange || effect.canChangeSingleToAoe;
		}
	    if (canChange == true && layout.GetBool("canChangeSingleToAoe") == true)
	    {
	        List<Hero> collaterals = new List<Hero>();
	        Hero.allHeros.ForEach(h =>
	        {
                if (Mathf.Abs(h.position.x - target.position.x) < _radius && IsConfirmTarget(target, h))
	            {
	                collaterals.Add(h);
	            }
	        });
	        return collaterals;
	    }
	    else
    	{
    		if(target.GetComponent<Unreachable>()== null)
    		{
    			List<Hero> list = new List<Hero>();
    			list.Add(target);
    			return list;
    			}
    			else {
    				return new List<Hero>();
    			}
    	}
	}
	#endregion
}
