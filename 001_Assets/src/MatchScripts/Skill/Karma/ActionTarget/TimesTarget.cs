/*
 * Hits the target alone and counts each hit in a LimitTimes effect on that target. IsLegalTarget
 * consults the same effect, so that effect can refuse this caster.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimesTarget : ActionTarget 
{
	public int maxTimes
	{
		get { return layout.GetInt("maxTimes"); }
	}
	
	public bool isEnabledWithSummoned
	{
		get { return layout.GetBool("isEnabledWithSummoned"); }
	}
	
	#region implemented abstract members of ActionTarget
	protected override List<Hero> _GetCollaterals(Hero target)
	{
		List<Hero> collaterals = new List<Hero>();
		if (target.GetComponent<Unreachable>() == null)
		{
			collaterals.Add(target);
			LimitTimes limit = target.GetComponent<LimitTimes>();
			if (limit == null)
			{
                // The first hit creates the effect with the caster's tplID and maxTimes; later
                // hits reuse whichever LimitTimes is already present.
                limit = target.AddEffect<LimitTimes>();
				limit.tplID = mHero.dynamicData.tplID;
                limit.maxCount = maxTimes;
			}
			++limit.count;
		}
		return collaterals;
	}

    public override bool IsLegalTarget(Hero target)
    {
        // Summoned heroes are refused unless isEnabledWithSummoned is set, and this check runs
        // before the base checks.
        if (isEnabledWithSummoned == false && target.GetComponent<Summoned>() != null)
        {
            return false;
        }
		LimitTimes limit = target.GetComponent<LimitTimes>();
		if (limit != null && limit.IsLegalAttacker(mHero) == false)
		{
			return false;
		}
        return base.IsLegalTarget(target);
    }
    #endregion
}
