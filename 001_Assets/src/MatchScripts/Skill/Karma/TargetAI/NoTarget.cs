/*
 * Never chooses a preferred target; it always returns null.
 */
using System.Collections.Generic;

public class NoTarget : TargetAI 
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        return null;
    }
}
