/*
 * Declares command 16019, whose payload is an array of ShopCommodityTplDown shop entries. The file
 * also defines that entry type and the ExtraRewardsDown records nested inside it.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{

    [Cmd(16019, typeof(ShopCommodityTplDown[]), "更新商店商品配置", true)]
    public class Update_shopcommondity_tplCmd : Command
    {
    }

    public class ShopCommodityTplDown
    {
        public int commodity_id;
        public int type_id;
        public string commodity_name;
        public byte shoptype;
        public byte commidity_flag;
        public byte currency_type;
        public int price;
        public int discount;
        /// <summary>
        /// Each element pairs an index with a reward count.
        /// </summary>
        public ExtraRewardsDown[] extra_rewards;
        public string icon_url;
        public int good_num;
    }

    public class ExtraRewardsDown
    {
        public int index;
        public int rewardsNum;
    }

}
