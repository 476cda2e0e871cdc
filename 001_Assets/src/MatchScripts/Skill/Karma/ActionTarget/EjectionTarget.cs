/*
 * Builds a bouncing chain from the given target, adding up to ejectionTargetNumber more hits. Each
 * hop goes to the nearest unused confirmed hero within maxDistance. When no such hero is left, the
 * chain bounces back among heroes it has already hit.
 */
using System.Collections.Generic;

public class EjectionTarget : ActionTarget
{
    public int ejectionTargetNumber
	{
		get { return layout.GetInt("ejectionTargetNumber"); }
	}

	public float maxDistance
	{
        get { return layout.GetFloat("maxDistance"); }
	}
	
	protected override List<Hero> _GetCollaterals(Hero target)
	{
		List<Hero> corrections = new List<Hero>();
		corrections.Add(target);
		Hero useTarget = target;
		Hero nextLink = null;
        List<Hero> candicate = Hero.allHeros.FindAll(h => IsConfirmTarget(target, h) && h != target);
        for (int i = 0; i < ejectionTargetNumber; ++i)
		{
            // maxDistance is read unscaled and compared with <=, so a hero exactly at maxDistance
            // can be chosen, and among equal distances the last one scanned wins.
            float minDistance = maxDistance;
            foreach (Hero hero in candicate)
			{
				float distance = UnityEngine.Vector3.Distance(hero.position, useTarget.position);
                if (distance <= minDistance)
				{
					nextLink = hero;
                    minDistance = distance;
				}
			}
			if (nextLink != null)
			{
                candicate.Remove(nextLink);
				corrections.Add(nextLink);
				useTarget = nextLink;
				nextLink = null;
			}
			else
			{
                // With nothing in range, the chain jumps to the nearest hero already in it other
                // than the current one and ignores maxDistance: if only B is in range of A and
                // ejectionTargetNumber is 3, the result is A, B, A, B.
                if (corrections.Count >= 2)
				{
                    minDistance = float.MaxValue;
                    foreach (Hero hero in corrections)
					{
                        if (hero != useTarget)
						{
                            float distance = UnityEngine.Vector3.Distance(hero.position, useTarget.position);
                            if (distance < minDistance)
							{
                                minDistance = distance;
								nextLink = hero;
							}
						}
                    }
                    if (nextLink != null)
					{
						corrections.Add(nextLink);
						useTarget = nextLink;
						nextLink = null;
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("Find ejection target error !!!!!");
                    }
				}
				else
				{
					// A lone target with nothing in range ends the loop.
					break;
				}
			}
		}
		return corrections;
	}
}
