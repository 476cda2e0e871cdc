/*
 * Returns the hero with the lowest non-zero attack and keeps the first on ties. Heroes with zero
 * attack are set aside, and one of them is picked at random only when no hero has non-zero attack.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeakestTarget : TargetAI 
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero target = null;
        float minAtk = Mathf.Infinity;
        List<Hero> others = new List<Hero>();
        foreach (Hero hero in legalTargets)
        {
            if (hero.attack == 0)
            {
                others.Add(hero);
            }
            else if (hero.attack < minAtk)
            {
                minAtk = hero.attack;
                target = hero;
            }
        }
        if(target == null && others.Count > 0)
        {
            target = others[mHero.Random(0, others.Count)];
        }
        return target;
    }
}
