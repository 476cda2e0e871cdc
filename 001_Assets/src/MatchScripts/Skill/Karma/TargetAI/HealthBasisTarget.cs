/*
 * Sorts the legal targets by health, ascending and in place, then takes the order-th lowest, or
 * with upper the order-th highest: healths 10, 20, 30, 40 with order 2 give 20, or 30 with upper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HealthBasisTarget : TargetAI 
{
    private static Comparison<Hero> healthComparison;

    public int order
    {
        get { return layout.GetInt("order"); }
    }

    public bool upper
    {
        get { return layout.GetBool("upper"); }
    }

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        legalTargets.Sort(delegate(Hero h1, Hero h2) 
        { 
			// Heroes with equal health come out in no guaranteed order, because List.Sort is not
			// stable.
			if (h1.health < h2.health )
				return -1;
			else if (h1.health > h2.health ) 
				return 1;
			else
                return 0;
		});
					
		Hero preferredTarget = null;
		if (legalTargets.Count > order)
		{
            if (upper)
				preferredTarget = legalTargets[legalTargets.Count - order];
			else
				preferredTarget = legalTargets[order - 1];
		}
		else if (legalTargets.Count > 0)
		{
			if (upper)
				preferredTarget = legalTargets[0];
			else
				preferredTarget = legalTargets[legalTargets.Count - 1];
		}
		return preferredTarget;
    }
}
