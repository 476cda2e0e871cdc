/*
 * Turns one hit into a line-area hit. Every living hero on the side opposite the attacker and
 * within radius of the target on x gets a full Damage hit with the same discount. This usually
 * includes the target itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageAoe : Damage
{
    /// <summary>
    /// The layout stores the radius in hundredths: 250 means 2.5 units.
    /// </summary>
    private float _radius { get { return layout.GetInt("radius") * 0.01f; } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        List<Hero> targets = new List<Hero>();

        Hero.allHeros.ForEach(h =>
        {
            if (attacker.isRealMine)
            {
                if (Mathf.Abs(h.matchObject.position.x - target.matchObject.position.x) < _radius && h.state != HeroState.Death && !h.isRealMine)
                {
                    targets.Add(h);
                }
            }
            else
            {
                if (Mathf.Abs(h.matchObject.position.x - target.matchObject.position.x) < _radius && h.state != HeroState.Death && h.isRealMine)
                {
                    targets.Add(h);
                }
            }
        });

        // The action's ConfirmTargets has the final say over the candidate list.
        targets = mHeroAction.ConfirmTargets(targets);

        foreach (Hero hero in targets)
        {
            base._Apply(attacker, hero, discount);
        }
    }
}
