/*
 * Collects confirmed heroes strictly within radius of a point set a fixed distance in front of the
 * caster, measured along x only.
 */
using System.Collections.Generic;
using UnityEngine;

public class AOEFixDistanceTarget : ActionTarget
{
    #region implemented abstract members of ActionTarget

	private float _radius
	{
		get { return layout.GetInt("radius") * 0.01f; }
	}
	private float _distance
	{
		get { return layout.GetInt("distance") * 0.01f; }
	}

    protected override List<Hero> _GetCollaterals(Hero target)
    {
		float fixX = mHero.position.x;
		// Shifts the center along the facing direction: a caster at x=2 facing left with distance
		// 300 gives a center at 2-3=-1.
		fixX += _distance * (mHero.isFacingRight ? 1 : -1);
        List<Hero> collaterals = new List<Hero>();
		Hero.allHeros.ForEach(h =>
		{
			if (Mathf.Abs(h.position.x - fixX) < _radius && IsConfirmTarget(target, h))
			{
				collaterals.Add(h);
			}
		});
        return collaterals;
    }
	
	#endregion
}
