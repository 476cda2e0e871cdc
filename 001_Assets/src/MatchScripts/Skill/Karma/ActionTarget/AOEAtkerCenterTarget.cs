/*
 * Collects every hero whose x lies within radius of the caster's x, inclusive, and that passes
 * IsConfirmTarget; only x is compared, and a layout radius of 150 reads as 1.5.
 */
using System.Collections.Generic;
using UnityEngine;

public class AOEAtkerCenterTarget : ActionTarget
{
    #region implemented abstract members of ActionTarget

	private float _radius
	{
		get { return layout.GetInt("radius") * 0.01f; }
	}

    protected override List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> collaterals = new List<Hero>();
		Hero.allHeros.ForEach(h =>
		{
			if (Mathf.Abs(h.position.x - mHero.position.x) <= _radius && IsConfirmTarget(target, h))
			{
				collaterals.Add(h);
			}
		});
        return collaterals;
    }

    #endregion
}
