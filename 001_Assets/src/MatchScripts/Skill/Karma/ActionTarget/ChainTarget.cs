/*
 * Builds a chain from the given target. Each of up to chainedNumber-1 extra links is the remaining
 * confirmed hero nearest in 3D to the previous link, and the chain stops early when none remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChainTarget : ActionTarget 
{
	public int chainedNumber
	{
		get { return layout.GetInt("chainedNumber"); }
	}

	public bool canBack
	{
		get { return layout.GetBool("canBack"); }
	}
	
	protected override List<Hero> _GetCollaterals(Hero target)
	{
		List<Hero> collaterals = new List<Hero>();
		collaterals.Add(target);
		Hero useTarget = target;
		Hero nextLink = null;
		float minDistance = float.MaxValue;
        List<Hero> clone = Hero.allHeros.FindAll(h => IsConfirmTarget(target, h) && h != target);
		for (int i = 1; i < chainedNumber; ++i)
		{
			foreach (Hero hero in clone)
			{
				float distance = Vector3.Distance(hero.position, useTarget.position);
				if (distance < minDistance)
				{
					nextLink = hero;
					minDistance = distance;
				}
			}
			if (nextLink != null)
			{
				clone.Remove(nextLink);
				// canBack puts the hero just left back into the pool, which lets the chain bounce
				// between two heroes when nobody else is closer.
				if (canBack)
				{
					clone.Add(useTarget);
				}
				collaterals.Add(nextLink);
				useTarget = nextLink;
				nextLink = null;
				minDistance = float.MaxValue;
			}
			else
			{
				break;
			}
		}
		return collaterals;
	}
}
