/*
 * Heals the target by a percentage of its max health, scaled by discount, for targets that pass
 * the lazily built legal-target filter.
 */
using UnityEngine;

public class CurePercent : HitEffect
{
    LegalTargetTypeAdjust _adjust;

    public int percent { get { return layout.GetInt("percent"); } }
    public LegalTargetType legal { get { return layout.GetLegalTargetType("legal"); } }
    public LegalTargetTypeAdjust adjust
    {
        get
        {
            if (_adjust == null)
            {
                _adjust = new LegalTargetTypeAdjust(legal);
            }

            return _adjust;
        }
    }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // Both percent and discount are hundredths: maxHealth 1000, percent 10 and discount 50
        // give 50. The ceiling means any positive result heals at least 1.
        int hp = Mathf.CeilToInt(target.maxHealth * percent * 0.01f * discount * 0.01f);
        target.health += hp;
        target.ShowAddHealth(hp);
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return adjust.IsLegal(attacker, target) && base.IsApplicable(attacker, target);
    }
}
