/*
 * Chooses the hero with the lowest ratio of health to maxHealth below 1, so 50/200 beats 30/100,
 * and keeps the first on ties. When every ratio is 1 or more, it picks one hero at random from all
 * of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthRateWeakestTarget : TargetAI
{
    #region implemented abstract members of TargetAI

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float minRate = 1f;
        List<Hero> others = new List<Hero>();
        foreach (Hero hero in legalTargets)
        {
            others.Add(hero);
            if (hero.health / (float)hero.maxHealth < minRate)
            {
                target = hero;
                minRate = hero.health / (float)hero.maxHealth;
            }
        }
        if (target == null && others.Count > 0)
        {
            target = others[mHero.Random(0, others.Count)];
        }
        return target;
    }

    #endregion
}
