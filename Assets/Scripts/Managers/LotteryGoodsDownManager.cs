/*
 * Holds the outcome of the last lottery purchase and answers hero questions about it. UpdateData
 * stores the lottery id and a copy of the drawn items. It also snapshots the template ids of the
 * hero manager's mercenaries, which IsInOldTeam checks against.
 */
using System.Collections.Generic;
using NetProtocol;

// The result of the last lottery draw (handed in by LotteryProxy) and the heroes owned before it.
public class LotteryGoodsDownManager
{
    private static LotteryGoodsDownManager _instance = new LotteryGoodsDownManager();
    public static LotteryGoodsDownManager Instance { get { return _instance; } }

    public int LotteryId;
    public List<lotteryItem> downGoodsList = new List<lotteryItem>();
    public List<int> oldHeroTeam = new List<int>();

    public void UpdateData(BuyLotteryGoodsResult down)
    {
        LotteryId = down.lotteryId;
        downGoodsList = down.Item == null ? new List<lotteryItem>() : new List<lotteryItem>(down.Item);
        // The snapshot is whatever the hero manager holds when UpdateData runs; later changes to
        // the mercenaries do not reach it until the next call.
        oldHeroTeam = HeroManager.instance.mercenaries.ConvertAll(h => h.tplID);
    }

    public bool IsInOldTeam(int heroId)
    {
        return oldHeroTeam.Contains(heroId);
    }

    public bool IsGuideHero(int heroId)
    {
        var guide = TPLManager.instance.guideHeroIdTplItems;
        if (guide == null) return false;
        foreach (var g in guide)
        {
            if (g == null) continue;
            var entity = ItemManager.instance.GetGoodsEntity(g.id);
            // A guide row matches by its own id or by the subtype of the goods entity with that
            // id, so a row whose goods has subtype 205 matches heroId 205.
            if (g.id == heroId || (entity != null && entity.subtype == heroId)) return true;
        }
        return false;
    }
}
