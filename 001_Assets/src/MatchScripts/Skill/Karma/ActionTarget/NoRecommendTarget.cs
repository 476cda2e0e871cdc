/*
 * Returns the target followed by the other confirmed heroes, and leaves out any hero whose tplID
 * is in the recommendTarget list. The target itself is dropped too when its tplID is listed.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class NoRecommendTarget : ActionTarget 
{
    private int[] _recommendTarget
	{
		get { return layout.GetInts("recommendTarget"); }
	}

    
    #region implemented abstract members of ActionTarget

	protected override List<Hero> _GetCollaterals(Hero target)
	{
		List<Hero> collaterals = new List<Hero>();
		
        List<Hero> candicate = Hero.allHeros.FindAll(h => IsConfirmTarget(target, h) && h != target);
        //not in recommend
        if(Array.Exists<int>(_recommendTarget,it => it == target.baseData.tplID)==false)
        {
         	collaterals.Add(target);
        }
		collaterals.AddRange(candicate.FindAll(it =>! Array.Exists<int>(_recommendTarget,mem => mem == it.baseData.tplID)));
		return collaterals;
	}
	
	#endregion
}
