/*
 * Collects confirmed heroes whose x lies between the caster's x and distance ahead of it in the
 * facing direction, both ends inclusive; distance 200 with the caster at x=1 facing right covers 1
 * to 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class DistanceTarget : ActionTarget
{
    #region implemented abstract members of ActionTarget

	private float _distance
	{
		get { return layout.GetInt("distance") * 0.01f; }
	}

    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> collaterals = new List<Hero>();
		Hero.allHeros.ForEach(h =>
		{
			if (mHero.isFacingRight && (h.position.x >= mHero.position.x && h.position.x <= mHero.position.x + _distance) ||
			    !mHero.isFacingRight && (h.position.x <= mHero.position.x && h.position.x >= mHero.position.x - _distance))
			{
				if (IsConfirmTarget(target, h))
					collaterals.Add(h);
			}
		});
        return collaterals;
    }

    #endregion
}
