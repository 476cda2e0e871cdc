using System;
using Basic.Managers;

// Soul stones a hero turns into, by its star level (hero-to-stone table).
public class HeroToStoneManager
{
    private static HeroToStoneManager _instance = new HeroToStoneManager();
    public static HeroToStoneManager Instance { get { return _instance; } }

    private HeroToStone[] _items = new HeroToStone[0];

    public void Init()
    {
        _items = TPLManager.instance.heroToStoneTplItems ?? new HeroToStone[0];
    }

    public int GetStoneNumByStarLevel(int star)
    {
        var item = Array.Find(_items, h => h.star == star);
        return item != null ? item.stone : 0;
    }
}
