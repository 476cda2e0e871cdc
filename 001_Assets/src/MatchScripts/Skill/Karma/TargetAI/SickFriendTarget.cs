/*
 * Returns the lowest-health legal target whose teamID matches the caster's and keeps the first on
 * ties; it returns null when no target shares the team. The variable minSqrDistance holds a health
 * value.
 */
using System.Collections.Generic;

public class SickFriendTarget : TargetAI
{
    #region implemented abstract members of TargetAI
    protected override Hero GetPreferredTarget(List<Hero> legalTargets)
    {
        Hero current = mHeroAction.mHero;
        Hero preferredTarget = null;
        float minSqrDistance = float.PositiveInfinity;
        foreach (Hero target in legalTargets)
        {
            if (current.teamID == target.teamID && target.health < minSqrDistance)
            {
                minSqrDistance = target.health;
                preferredTarget = target;
            }
        }
        return preferredTarget;
    }
    #endregion
}
