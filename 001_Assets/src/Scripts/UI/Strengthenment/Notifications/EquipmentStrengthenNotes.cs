/// <summary>
/// 英雄铸魂面板
/// </summary>
public class EquipmentStrengthenNotes
{
    /// <summary>
    /// 显示铸魂
    /// </summary>
    public const string STRENGTHEN_SHOW_FORGING_PANEL = "STRENGTHEN_SHOW_FORGING_PANEL";

    /// <summary>
    /// 隐藏铸魂
    /// </summary>
    public const string STRENGTHEN_HIDE_FORGING_PANEL = "STRENGTHEN_HIDE_FORGING_PANEL";

    /// <summary>
    /// 显示铸魂
    /// </summary>
    public const string STRENGTHEN_SHOW_FORGING_PANEL_REAL = "STRENGTHEN_SHOW_FORGING_PANEL_REAL";

    /// <summary>
    /// 隐藏铸魂
    /// </summary>
    public const string STRENGTHEN_HIDE_FORGING_PANEL_REAL = "STRENGTHEN_HIDE_FORGING_PANEL_REAL";

    /// <summary>
    /// 铸魂
    /// </summary>
    public const string STRENGTHEN_FORGE = "STRENGTHEN_FORGE";

    /// <summary>
    /// The body is object[] {int id, byte pos}, as read by RequestToEquip.
    /// </summary>
    public const string STRENGTHEN_EQUIP = "STRENGTHEN_EQUIP";

    /// <summary>
    /// 点击镶嵌位置
    /// </summary>
    public const string STRENGTHEN_CLICKED_STRENGTHEN_SLOT = "STRENGTHEN_CLICKED_STRENGTHEN_SLOG";

    /// <summary>
    /// 目标英雄信息改变了
    /// </summary>
    public const string STRENGTHEN_HERO_UPDATED = "STRENGTHEN_HERO_UPDATED";

    /// <summary>
    /// 装备进行铸魂成功
    /// </summary>
    public const string STRENGTHEN_EQUIPMENT_FORGING_SUCCESS = "STRENGTHEN_EQUIPMENT_FORGING_SUCCESS";

    /// <summary>
    /// 装备进行铸魂失败
    /// </summary>
    public const string STRENGTHEN_EQUIPMENT_FORGING_FAILED = "STRENGTHEN_EQUIPMENT_FORGING_FAILED";

    /// <summary>
    /// The body is an int goods id, passed to ForgingPanelReal.Push.
    /// </summary>
    public const string STRENGTHEN_PUSH_FORGING_ITEM = "STRENGTHEN_PUSH_FORGING_ITEM";

    /// <summary>
    /// The body is an int index, passed to ForgingPanelReal.Pop.
    /// </summary>
    public const string STRENGTHEN_POP_FORGING_ITEM = "STRENGTHEN_POP_FORGING_ITEM";
}
