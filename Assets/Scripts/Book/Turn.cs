/*
 * Builds a stage's runtime view from its template row. Scalars are copied, list strings are split
 * with TplParse, each enemy wave's ID list becomes HeroDynamicData through BookManager, and reward
 * groups become TurnReward objects. orders keeps only the non-empty waves, in the order 0, 1, 2,
 * so its indexes can differ from the order0 to order2 fields.
 */
using System.Collections.Generic;

public class Turn
{
    public TurnTplItem tpl;
    public int tplID;
    public string sname;
    public string desc;
    public string icon;
    public int maxTimes;
    public bool canRepeate;
    public int vit;
    public int lose_vit;
    public int heroExp;
    public int difficulty;
    public string[] bgs;
    public string[] musics;
    public List<HeroDynamicData> order0;
    public List<HeroDynamicData> order1;
    public List<HeroDynamicData> order2;
    public List<List<HeroDynamicData>> orders = new List<List<HeroDynamicData>>();
    public int[] order0Energy;
    public int[] order1Energy;
    public int[] order2Energy;
    public int[] playerEnergy;
    public int[] pre_turn;
    public int next_turn;
    public List<TurnReward> rewards = new List<TurnReward>();
    public List<TurnReward> itemRewards;

    public Turn(TurnTplItem item)
    {
        tpl = item;
        tplID = item.tplID;
        sname = item.name;
        desc = item.desc;
        icon = item.icon;
        maxTimes = item.maxTimes;
        // Any positive value in the row allows repeating.
        canRepeate = item.canRepeat > 0;
        vit = item.vit;
        lose_vit = item.lose_vit;
        heroExp = item.heroExp;
        difficulty = item.difficulty;
        bgs = TplParse.Strings(item.bgs);
        musics = TplParse.Strings(item.musics);
        order0 = _BuildOrder(item.order0);
        order1 = _BuildOrder(item.order1);
        order2 = _BuildOrder(item.order2);
        // If order0 is empty and order1 is not, orders[0] is order1.
        foreach (List<HeroDynamicData> order in new List<HeroDynamicData>[] { order0, order1, order2 })
        {
            if (order.Count > 0)
                orders.Add(order);
        }
        order0Energy = TplParse.Ints(item.order0Energy).ToArray();
        order1Energy = TplParse.Ints(item.order1Energy).ToArray();
        order2Energy = TplParse.Ints(item.order2Energy).ToArray();
        playerEnergy = TplParse.Ints(item.playerEnergy).ToArray();
        List<int> pre = TplParse.Ints(item.pre_turn);
        // pre_turn always has at least two entries, padded with 0: "5" gives [5,0], while longer
        // lists are kept whole.
        while (pre.Count < 2)
            pre.Add(0);
        pre_turn = pre.ToArray();
        next_turn = item.next_turn;
        // Each ';' or '|' group becomes one reward: "1:100:5" gives Item 100, count 5.
        foreach (int[] entry in TplParse.Entries(item.rewards))
            rewards.Add(new TurnReward(entry));
        // itemRewards is the same list object as rewards, so a change made through one is seen
        // through the other.
        itemRewards = rewards;
    }

    static List<HeroDynamicData> _BuildOrder(string order)
    {
        List<HeroDynamicData> list = new List<HeroDynamicData>();
        foreach (int enemyID in TplParse.Ints(order))
        {
            // With no BookManager instance, or an ID it does not find, the enemy is skipped; a
            // wave where every enemy is skipped ends up empty and drops out of orders.
            TurnEnemyTplItem enemy = BookManager.instance == null ? null : BookManager.instance.GetTurnEnemy(enemyID);
            if (enemy != null)
                list.Add(HeroDynamicData.FromTurnEnemy(enemy));
        }
        return list;
    }
}
