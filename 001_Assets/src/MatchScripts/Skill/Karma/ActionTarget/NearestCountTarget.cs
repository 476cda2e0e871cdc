/*
 * Picks up to _count heroes on the target's realTeamID. Each is the one nearest in 3D to the
 * caster, must be strictly closer than _distance, and cannot be picked twice. IsConfirmTarget is
 * not consulted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NearestCountTarget : ActionTarget
{
	public float _distance
	{
		// Read as a float and then scaled, so 500 becomes 5.
		get { return layout.GetFloat("_distance") * 0.01f; }
	}

	private int _count
	{
		get { return layout.GetInt("_count"); }
	}
	
	private bool _isBackFirst
	{
		get { return layout.GetBool("_isBackFirst"); }
	}


	
	#region implemented abstract members of ActionTarget
	protected override List<Hero> _GetCollaterals(Hero target)
	{
		List<Hero> heros = new List<Hero>();
		Hero.allHeros.ForEach(h =>
		{
		    if (h.realTeamID == target.realTeamID)
		    {
				heros.Add(h);
			}
		});
		List<Hero> collaterals = new List<Hero>();
		List<Hero> nearRed = new List<Hero>();
		    if (collaterals.Count <= 0)
		    {
			for (int i = 0; i < _count; ++i)
			{
			    Hero hero = null;
			    float distance = _distance;
			    // Scanning backwards with a strict < keeps the higher index when two distances
			    // tie.
			    for (int j = heros.Count - 1; j >= 0; j--)
			    {
			        float tem = Vector3.Distance(heros[j].position, mHero.position);
			        if (tem < distance)
			        {
			            distance = tem;
			            hero = heros[j];
			        }
			    }
                if (hero != null)
                { 
                    nearRed.Add(hero);
                    // Removing the pick keeps later passes from choosing it again; a pass that
                    // finds nobody in range adds nothing, and the loop still runs _count times.
                    heros.Remove(hero);
                    collaterals.Add(hero);
                } 
			}
		}
		return collaterals;
	}
	#endregion
}
