/*
 * Returns chainedNumber-1 copies of the target, so 3 gives two copies and 1 or less gives none; an
 * Unreachable target yields nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class RepeatTarget : ActionTarget 
{
	public int chainedNumber
	{
		get { return layout.GetInt("chainedNumber"); }
	}
	
	protected override List<Hero> _GetCollaterals(Hero target)
	{
		List<Hero> collaterals = new List<Hero>();
		if (target.GetComponent<Unreachable>() == null)
		{
			for (int i = 1; i < chainedNumber; ++i)
			{
				collaterals.Add(target);
			}
		}
		return collaterals;
	}
}
