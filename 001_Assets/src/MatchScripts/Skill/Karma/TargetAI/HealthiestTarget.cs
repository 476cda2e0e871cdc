/*
 * Returns the legal target with the highest health and keeps the first on ties; the -1 start lets
 * zero health qualify.
 */
using System.Collections.Generic;

public class HealthiestTarget : TargetAI 
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float maxHealth = -1;
        foreach (Hero hero in legalTargets)
        {
            if (hero.health > maxHealth)
            {
                maxHealth = hero.health;
                target = hero;
            }
        }
        return target;
    }
}
