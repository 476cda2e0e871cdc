/*
 * Names the PureMVC notifications that pass between the backpack panel, BackPackCmd and
 * BackPackProxy. Senders and handlers match these values as exact strings, and some are upper case
 * while others are lower case. Changing a value therefore cuts the link between every sender and
 * handler that use it, and no two constants may share a value.
 */
using PureMVC.Patterns;
public class BackPackNotes
{
	public const string SHOW_BACKPACK = "SHOW_BACKPACK";//显示背包界面
	/// <summary>
	/// Sent by the panel's close button; after sending it, the panel checks whether any panels
	/// remain open.
	/// </summary>
	public const string HIDE_BACKPACK = "HIDE_BACKPACK";//隐藏背包界面

	public const string GET_ITEM_INFO = "get_item_info";//获得物品详情
	public const string RE_GET_ITEM_INFO = "re_get_item_info";//获得物品详情回值

	public const string EXPANSION_BACKPACK_ITEM = "expansion_backpack_item";//扩展背包数量

	public const string UPDATE_SLOT = "UPDATE_SLOT";//更新格子信息

	/// <summary>
	/// Its body is an int[] of goods id, count and an optional time, which BackPackCmd hands to
	/// BackPackProxy.SellGoods.
	/// </summary>
	public const string SELL_GOODS = "sell_goods";//发送出售物品
	public const string PRE_SELL_GOODS = "pre_sell_goods";//显示出售物品panel
	public const string CLOSE_SELL_GOODS_PANEL = "CLOSE_SELL_GOODS_PANEL";//关闭出售物品panel
	/// <summary>
	/// Sent by BackPackProxy with the server's SellResult as its body, after the sale sound has
	/// played.
	/// </summary>
	public const string SELL_GOODS_SUCCESS = "SELL_GOODS_SUCCESS";//出售物品成功

	public const string BACKPACK_CHANGE = "backpack_change";//背包物品变化
	public const string RE_BACKPACK_CHANGE = "re_backpack_change";//背包物品变化回值
	public const string ARRANGE_BACKPACK = "arrange_backpack";//整理、批量处理背包
	public const string RE_ARRANGE_BACKPACK = "re_arrange_backpack";//整理、批量处理背包回值

	/// <summary>
	/// Its body is an int[] of hero id, goods id, count and an optional time; the count is cast to
	/// short before sending.
	/// </summary>
	public const string USE_GOODS = "use_goods";//使用物品请求
	public const string BACKPACK_SHOW_USE_PANEL = "BACKPACK_SHOW_USE_PANEL";//显示使用物品panel
	public const string SHOW_BOX_LOTTERY_PANEL = "SHOW_BOX_LOTTERY_PANEL";//显示宝箱抽奖
	public const string HIDE_BOX_LOTTERY_PANEL = "HIDE_BOX_LOTTERY_PANEL";//隐藏宝箱抽奖
	public const string UPDATE_BOX_LOTTERY_PANEL = "UPDATE_BOX_LOTTERY_PANEL";//更新抽奖展示
	/// <summary>
	/// Sent by BackPackProxy after each successful box-opening result, once the matched items are
	/// in its awards list.
	/// </summary>
	public const string SHOW_BOX_LOTTERY_STATE = "SHOW_BOX_LOTTERY_STATE";

	public const string EQUIPMENT_GOODS = "equipment_goods";//装备物品
	public const string RE_EQUIPMENT_GOODS = "re_equipment_goods";//装备物品
	public const string UNLOAD_EQUIPMENT = "unload_equipment";//卸载装备物品
	public const string RE_UNLOAD_EQUIPMENT = "re_unload_equipment";//卸载装备物品返回

	/// <summary>
	/// Sent by BackPackProxy whenever ItemManager raises its UPDATE_BACKPACK event.
	/// </summary>
	public const string BACKPACK_UPDATE = "BACKPACK_UPDATE";//背包物品更新
	public const string BACKPACK_SLOT_UPDATE = "BACKPACK_SLOT_UPDATE";//背包格子物品更新

	public const string BACKPACK_CLICKED_SLOT = "BACKPACK_CLICKED_SLOT";//背包扩充提示

	public const string BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL = "BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL";//显示装备预览
	public const string BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL = "BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL";//隐藏装备预览

	public const string BACKPACK_SHOW_GOODS_DETAILS_PANEL = "BACKPACK_SHOW_GOODS_DETAILS_PANEL";//显示道具详情
	public const string BACKPACK_HIDE_GOODS_TIPS_PANEL = "BACKPACK_HIDE_GOODS_TIPS_PANEL";//隐藏道具Tips

	//换装
	public const string BACKPACK_SHOW_CHOSE_HERO_PANEL = "BACKPACK_SHOW_CHOSE_HERO_PANEL";//显示选择英雄
	public const string BACKPACK_HIDE_CHOSE_HERO_PANEL = "BACKPACK_HIDE_CHOSE_HERO_PANEL";//隐藏选择英雄

	public const string JUMP_TO_STRENGTH = "JUMP_TO_STRENGTH";//跳转到卡牌强化

	//道具不足，展示商城
	public const string SHOW_GOODS_FROM_PANEL = "SHOW_GOODS_FROM_PANEL";//显示商品来源
}
