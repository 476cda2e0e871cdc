/*
 * Returns the legal target with the highest baseIntelligence and keeps the first on ties; an empty
 * list gives null.
 */
using System.Collections.Generic;

public class IntelligencestTarget : TargetAI 
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float maxIntelligence = -1;
        foreach (Hero hero in legalTargets)
        {
            if (hero.baseIntelligence > maxIntelligence)
            {
                maxIntelligence = hero.baseIntelligence;
                target = hero;
            }
        }
        return target;
    }
}
