/*
 * Hits every hero that passes IsConfirmTarget against the given target, with no distance limit.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamTarget : ActionTarget
{
    #region implemented abstract members of ActionTarget

    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> collaterals = new List<Hero>();
		Hero.allHeros.ForEach(h =>
		{
			if (IsConfirmTarget(target, h))
			{
				collaterals.Add(h);
			}
		});
        return collaterals;
    }

    #endregion
}
