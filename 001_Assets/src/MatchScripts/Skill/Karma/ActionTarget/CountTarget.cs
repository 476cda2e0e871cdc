/*
 * Picks count heroes at random from all heroes that pass IsConfirmTarget, the target included, and
 * allows repeats; with no candidates it returns an empty list.
 */
using System.Collections.Generic;
public class CountTarget : ActionTarget 
{
	public int count
	{
		get { return layout.GetInt("count"); }
	}

	
	#region implemented abstract members of ActionTarget

	protected override List<Hero> _GetCollaterals(Hero target)
	{
		List<Hero> collaterals = new List<Hero>();
        List<Hero> candicate = Hero.allHeros.FindAll(h => IsConfirmTarget(target, h));
		if (candicate.Count > 0)
		{
			for (int i = 0; i < count; ++i )
			{
				collaterals.Add(candicate[mHero.Random(0, candicate.Count)]);
			}
		}
		return collaterals;
	}

	#endregion
}
