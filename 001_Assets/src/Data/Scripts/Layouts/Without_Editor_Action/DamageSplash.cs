/*
 * Hits the target in full, then hits enemies standing just behind it, as seen from the attacker,
 * with a reduced discount. isHoly picks the holy or normal Damage path for both.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageSplash : Damage
{
    private bool _isHoly { get { return layout.GetBool("isHoly"); } }
    private float _splashDistance { get { return layout.GetInt("splashDistance") * 0.01f; } }
    private int _splashBaseDiscount { get { return layout.GetInt("splashBaseDiscount"); } }
    private int _splashDiscountByLevel { get { return layout.GetInt("splashDiscountByLevel"); } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        _ApplyPrivate(attacker, target, discount);
        // The layout value is in hundredths of a percent: 5000 at level 0 gives 50, so splash
        // targets take half. Level here includes addSkillLevel.
        int discountNextTarget = (_splashBaseDiscount + (mHeroAction.levelIndex + mHero.addSkillLevel) * _splashDiscountByLevel) / 100;

        List<Hero> targets = new List<Hero>();

        Hero.allHeros.ForEach(h =>
        {
            // Excludes the attacker and the primary target, and keeps only heroes on the side
            // opposite the attacker by isMine.
            if (h != null && h != attacker && h != target && attacker.isMine != h.isMine)
            {
                // A product of zero or less means h is at or beyond the target, away from the
                // attacker. With the attacker at x 0 and the target at 2, h at 3 gives 2 * -1 = -2
                // and is kept; h at 1 gives 2 and is dropped.
                if ((target.position.x - attacker.position.x) * (target.position.x - h.position.x) <= 0)
                {
                    // Distance is measured from the target, and _splashDistance is stored in
                    // hundredths.
                    if (Mathf.Abs(target.position.x - h.position.x) < _splashDistance)
                    {
                        targets.Add(h);
                    }
                }
            }
        });

        targets = mHeroAction.ConfirmTargets(targets);

        foreach (Hero hero in targets)
        {
            _ApplyPrivate(attacker, hero, discountNextTarget);
        }
    }

    private void _ApplyPrivate(Hero attacker, Hero target, int discount)
    {
        if (_isHoly)
        {
            _ApplyHoly(attacker, target, discount);
        }
        else
        {
            base._Apply(attacker, target, discount);
        }
    }
}
