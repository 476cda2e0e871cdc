/*
 * Returns the legal target with the lowest health and keeps the first on ties; with an infinite
 * start, any non-empty list yields a hero.
 */
using System.Collections.Generic;

public class SickestTarget : TargetAI
{

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float minHealth = float.PositiveInfinity;
        foreach (Hero hero in legalTargets)
        {
            if (hero.health < minHealth)
            {
                minHealth = hero.health;
                target = hero;
            }
        }
        return target;
    }
}
