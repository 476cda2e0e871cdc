/*
 * Can first prefer the hero furthest behind the caster. Otherwise it takes the hero nearest the
 * caster along x, leaving out the Hero on this object, which is chosen only when nobody else is a
 * candidate.
 */
using UnityEngine;
using System.Collections.Generic;

public class NearestTarget : TargetAI 
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
		Hero preferredTarget = null;
		if (layout.GetBool("isBackFirst"))
		{
			// Starting from the caster means only heroes strictly behind it can win: the smallest
			// x when facing right, the largest x when facing left.
			preferredTarget = mHero;
			for (int i = 0; i < legalTargets.Count; ++i)
			{
				if (mHero.isFacingRight == true)
				{
					if (legalTargets[i].position.x < preferredTarget.position.x)
						preferredTarget = legalTargets[i];
				}
				else
				{
					if (legalTargets[i].position.x > preferredTarget.position.x)
						preferredTarget = legalTargets[i];
				}
			}
			if (preferredTarget == mHero)
				preferredTarget = null;
		}
		if(preferredTarget == null)
		{
	        float minSqrDistance = Mathf.Infinity;
	        float curSqrDistance;
	        List<Hero> others = new List<Hero>();
	        foreach (Hero hero in legalTargets)
	        {
	            // The Hero on this object is set aside, and one of the set-aside heroes is picked
	            // at random only when no other hero is found.
	            if (hero == GetComponent<Hero>())
	            {
	                others.Add(hero);
	            }
	            else if((curSqrDistance = Mathf.Abs(hero.position.x - mHero.position.x)) < minSqrDistance)
	            {
	                minSqrDistance = curSqrDistance;
	                preferredTarget = hero;
	            }
	        }
	        if (preferredTarget == null && others.Count > 0)
	        {
	            preferredTarget = others[mHero.Random(0, others.Count)];
	        }
		}
        return preferredTarget;
    }
}
