/*
 * ScriptableObject asset storing one row per VIP level: the vip_exp tied to it, counts and limits
 * for wipes, resets and purchases, a set of int fields prefixed can_, the mine count as a byte,
 * original and current gift cost, and a GoodsSpec item list.
 */
using UnityEngine;

public class VipTpl : ScriptableObject
{
    public VipTplItem[] tpls;

}

[System.Serializable]
public class VipTplItem
{
    public int vip_level;
    public int vip_exp;
    public int free_wipe_times;
    public int reset_elite_times;
    public int reset_expedition_times;
    public int can_expedition_improve;
    public int max_buy_pvp_times;
    public int can_buy_skill;
    public int can_cancel_pvp_cd_time;
    public int can_wipe_ten_times;
    public int can_permanent_exsit_random_shop;
    public int can_mysterious_box;
    public int can_buy_coin_times;
    public int can_buy_phy_strength;
    public int can_quick_enchanting;
    public int max_skill_pots;
    public int skill_time_interval;
    public byte mine_num;
    public int gift_original_cost;
    public int gift_current_cost;
    public GoodsSpec[] items;
}
