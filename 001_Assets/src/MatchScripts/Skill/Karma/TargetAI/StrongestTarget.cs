/*
 * Returns the legal target with the highest attack and keeps the first on ties; the -1 start lets
 * zero attack qualify.
 */
using System.Collections.Generic;

public class StrongestTarget : TargetAI 
{

    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float maxAtk = -1;
        foreach (Hero hero in legalTargets)
        {
            if (hero.attack > maxAtk)
            {
                maxAtk = hero.attack;
                target = hero;
            }
        }
        return target;
    }
}
