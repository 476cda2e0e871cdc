/*
 * Collects confirmed heroes on one side of a center hero, up to radius away along x inclusive, on
 * the side the caster faces.
 */
using System.Collections.Generic;
using UnityEngine;

public class AOESectorTarget : ActionTarget
{
    #region implemented abstract members of ActionTarget

    private float _radius
    {
        get { return layout.GetInt("radius") * 0.01f; }
    }

    private bool _isMeCenter
    {
        get { return layout.GetBool("isMeCenter"); }
    }

    protected override List<Hero> _GetCollaterals(Hero target)
    {
        // isMeCenter picks the caster or the given target as the center, but the caster's facing
        // decides the side in both cases.
        Hero center = _isMeCenter ? mHero : target;
        List<Hero> collaterals = new List<Hero>();
        if (mHero.isFacingRight)
        {
            Hero.allHeros.ForEach(h =>
            {
                // Only heroes at or ahead of the center on that side count, so the center hero
                // itself, at distance 0, is kept if it passes IsConfirmTarget.
                if (h.position.x >= center.position.x)
                {
                    if (h.position.x - center.position.x <= _radius && IsConfirmTarget(target, h))
                    {
                        collaterals.Add(h);
                    }
                }
            });
        }
        else
        {
            Hero.allHeros.ForEach(h =>
            {
                if (h.position.x <= center.position.x)
                {
                    if (center.position.x - h.position.x <= _radius && IsConfirmTarget(target, h))
                    {
                        collaterals.Add(h);
                    }
                }
            });
        }
        return collaterals;
    }

    #endregion
}
