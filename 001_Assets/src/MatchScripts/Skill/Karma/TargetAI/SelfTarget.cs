/*
 * Always targets the action's own hero and ignores the legal target list.
 */
using System.Collections.Generic;

public class SelfTarget : TargetAI 
{
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        return mHeroAction.mHero;
    }
}
