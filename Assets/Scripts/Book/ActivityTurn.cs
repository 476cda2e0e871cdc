/*
 * A Turn that also carries an activity stage's hero limits from the same template row; empty limit
 * strings give empty lists through TplParse.Ints.
 */
using System.Collections.Generic;

public class ActivityTurn : Turn
{
    public int heroLevelLimit;
    public int heroCountLimit;
    public List<int> heroLimit;
    public List<HeroType> heroTypeLimit;

    public ActivityTurn(TurnTplItem item) : base(item)
    {
        heroLevelLimit = item.heroLevelLimit;
        heroCountLimit = item.heroCountLimit;
        heroLimit = TplParse.Ints(item.heroLimit);
        heroTypeLimit = TplParse.Ints(item.heroTypeLimit).ConvertAll(t => (HeroType)t);
    }
}
