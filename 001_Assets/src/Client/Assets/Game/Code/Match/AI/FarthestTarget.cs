/*
 * Returns the legal target farthest from this hero among those whose position projects inside the
 * screen rectangle, or null when none qualifies.
 */
using UnityEngine;
using System.Collections.Generic;


public class FarthestTarget : TargetAI {
	
	protected override Hero GetPreferredTarget(List<Hero> legalTargets)
	{
		Hero result = null;
		float distance = 0;
		foreach(Hero hero in legalTargets) {
			if(!AspectUtility.screenRect.Contains(Camera.main.WorldToScreenPoint(hero.position))){
				continue;
			}
			float value = Vector3.Distance(hero.position, mHero.position);
			if(value > distance) {
				distance = value;
				result = hero;
			}
		}
		return result;
	}
}
