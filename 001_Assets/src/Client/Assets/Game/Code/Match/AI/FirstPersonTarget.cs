/*
 * Picks a target from MatchManager's lists rather than from legalTargets: team 1 scans OppHeroes
 * and any other team scans myHeroes. The result is the first hero in list order that is not dead,
 * is on another team and projects inside the screen rectangle, or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirstPersonTarget : TargetAI 
{

	protected override Hero GetPreferredTarget(List<Hero> legalTargets)
	{
		Hero result = null;
		if (mHero.teamID == 1) {
			if (MatchManager.instance.OppHeroes.Count != 0) {
				int i = 0;
				// The loop ends as soon as a hero is found, so the lowest index wins.
				while (i < MatchManager.instance.OppHeroes.Count && result == null) {
					if ((MatchManager.instance.OppHeroes[i].state != HeroState.DEAD && MatchManager.instance.OppHeroes[i].teamID != mHero.teamID) && AspectUtility.screenRect.Contains(Camera.main.WorldToScreenPoint(MatchManager.instance.OppHeroes[i].position))) {
						result = MatchManager.instance.OppHeroes[i];
					}
					i++;
				}
				return result;
			}
		} else {
			if (MatchManager.instance.myHeroes.Count != 0) {
				int i = 0;
				while (i < MatchManager.instance.myHeroes.Count && result == null) {
					if ((MatchManager.instance.myHeroes[i].state != HeroState.DEAD && MatchManager.instance.myHeroes[i].teamID != mHero.teamID) && AspectUtility.screenRect.Contains(Camera.main.WorldToScreenPoint(MatchManager.instance.myHeroes[i].position))) {
						result = MatchManager.instance.myHeroes[i];
					}
					i++;
				}
				return result;
			}
		}
		return result;
	}
}
