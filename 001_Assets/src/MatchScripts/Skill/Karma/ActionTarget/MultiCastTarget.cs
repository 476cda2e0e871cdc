/*
 * Repeats the given target mHero.Random(0, maxTimes)+1 times; an Unreachable target yields
 * nothing, and IsConfirmTarget is not consulted.
 */
using System.Collections.Generic;
using System;

public class MultiCastTarget : ActionTarget 
{
    public int maxTimes
	{
		get { return layout.GetInt("maxTimes"); }
	}
	
	protected override List<Hero> _GetCollaterals(Hero target)
	{
		List<Hero> collaterals = new List<Hero>();
		int times = mHero.Random(0, maxTimes) + 1;
		if (target.GetComponent<Unreachable>() == null)
		{
			for (int i = 0; i < times; ++i)
			{
				collaterals.Add(target);
			}
		}
		return collaterals;
	}
}
