/*
 * Returns the hero with the most energy among those still below maxEnergy and keeps the first on
 * ties; if every hero is full, it returns null.
 */
using System.Collections.Generic;

public class MostEnergyTarget : TargetAI 
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float maxEnergy = -1;
        foreach (Hero hero in legalTargets)
        {
            if (hero.energy > maxEnergy)
            {
                if (hero.energy < hero.maxEnergy)
                {
                    maxEnergy = hero.energy;
                    target = hero;
                }
            }
        }
        return target;
    }
}
