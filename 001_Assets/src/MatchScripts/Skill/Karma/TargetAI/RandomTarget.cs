/*
 * Picks a random legal target; both TargetAI callers pass non-empty lists.
 */
using System.Collections.Generic;

public class RandomTarget : TargetAI
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        return legalTargets[mHero.Random(0, legalTargets.Count)];
    }
}
