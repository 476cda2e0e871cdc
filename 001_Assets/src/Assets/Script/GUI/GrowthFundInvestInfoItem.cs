/*
 * Shows one growth fund investment record as a row: the background sprite is picked by fund id,
 * and the fund name gets a colour tag picked by fund id. A purchase record hides the reward box
 * and shrinks the row to minHeight. A reward-claim record grows the row to maxHeight and fills the
 * reward box with the goods listed in the template for that fund id and level. The chosen height
 * is left in contentHeight for whoever lays the rows out.
 */
using UnityEngine;
using Basic;
using NetProtocol;
using Basic.Managers;

public class GrowthFundInvestInfoItem : MonoBehaviour
{

    private Layout_GrowthFundInvestInfoItem _mLayout;
    /// <summary>
    /// Fetches the layout component on first access and caches it; every wrapper property below
    /// reads through this getter.
    /// </summary>
    private Layout_GrowthFundInvestInfoItem _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_GrowthFundInvestInfoItem>(); } return _mLayout; } }

    /// <summary>
    /// Written only by UpdateContent as minHeight or maxHeight; it stays 0 before the first call
    /// and keeps its old value for an unknown operation code.
    /// </summary>
    public int contentHeight;

    public UILabel txtInfo { get { return _layout.txtInfo; } }

    public PhalanxBox phxReward { get { return _layout.phxReward; } }

    public UISprite imgBg { get { return _layout.imgBg; } }


    public int maxHeight { get { return _layout.maxHeight; } }

    public int minHeight { get { return _layout.minHeight; } }


    public void UpdateContent(GetGrowthFundInvestInfoCmdDown info)
    {

        // Only the normal fund id gets the first sprite; advanced and any other id fall to the
        // second.
        if (info.id == GrowthFundProxy.normal)
        {
            imgBg.spriteName = "bk_cz_diban";
        }
        else
        {
            imgBg.spriteName = "bk_diban_2";
        }

        string growthFundName = OTManager.Get("growth_fund_" + info.id);
        // Wraps the localized name in NGUI colour markup, where [-] closes the colour.
        if (info.id == GrowthFundProxy.advanced)
        {
            growthFundName = "[db10de]" + growthFundName + "[-]";
        }
        else
        {
            growthFundName = "[5d3c34]" + growthFundName + "[-]";
        }

        // If the operation matches neither code, the label, height and reward box keep whatever
        // they showed before.
        if (info.operation == GrowthFundProxy.operation_buy)
        {
            phxReward.gameObject.SetActive(false);
            imgBg.height = minHeight;
            contentHeight = minHeight;

            txtInfo.text = OTManager.Get("growth_fund_buy_fund", info.playerName, growthFundName);//玩家  购买了  growthFundName。
        }
        else if (info.operation == GrowthFundProxy.operation_get_reward)
        {
            imgBg.height = maxHeight;
            contentHeight = maxHeight;
            txtInfo.text = OTManager.Get("growth_fund_get_reward", info.playerName, growthFundName);//玩家  领取了   growthFundName 等级礼。

            _ShowReward(info);
        }
    }

    private void _ShowReward(GetGrowthFundInvestInfoCmdDown info)
    {
        phxReward.gameObject.SetActive(true);
        // Assumes the template table holds an entry for info.id and a reward row for info.level; a
        // missing one makes Array.Find return null and the next member access throws.
        GrowthFundTplItem tplItem = System.Array.Find(TPLManager.instance.growthFundTplItems, (it) => it.id == info.id);

        GoodsSpec[] goodsSpec = System.Array.Find(tplItem.rewards, (it) => it.level == info.level).items;

        // The loop below indexes phxReward.items up to goodsSpec.Length - 1, so it relies on this
        // Reset sizing the box to the goods count.
        phxReward.Reset(1, goodsSpec.Length, goodsSpec.Length);

        for (int i = 0; i < goodsSpec.Length; i++)
        {
            Pool.GetComponent<ImageIcon>(phxReward.items[i]).UpdateContent(goodsSpec[i].goodsId, goodsSpec[i].num);
        }
    }
}
