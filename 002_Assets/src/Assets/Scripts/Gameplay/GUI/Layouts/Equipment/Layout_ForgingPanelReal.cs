/*
 * Holds the forging screen's references: background, forge and close buttons, title and cost
 * labels, an indexed lines array and a chain box. It also holds drop and forging section objects,
 * a dungeon list with its scroll view, the current item slot and a material list. Spacing, colour
 * and animation duration values complete it; no methods.
 */
using UnityEngine;

public class Layout_ForgingPanelReal : Layout_Panel
{
    // 背景
    public UISprite backgroundSprite;

    // 锻造按钮
    public UIButton forgingBtn;
    public UILabel forgingBtnLabel;

    // 标题
    public UILabel forgingEquipmentName;

    // 费用
    public UILabel costLabel;

    public UIButton closeBtn;
    
    // 装备锻造界面——锻造所需条件界面组成
    // 0 ： 最左边第一段上下虚线
    // 1 , 2 : 分别为第2段虚线
    // 3 : 中间那段直线
    // 4 , 5 : 分别为后两段虚线
    public GameObject[] lines;
    
    public int materialsSpace;
    public UISprite nowForgingItemSprite;

    public PhalanxBox forgingChain;

    public GameObject goDropSection;
    public GameObject goForgingSection;

    public Phalanx dungepnPhalanx;
    public UIScrollView dungeonScrollView;

    public UILabel show;

    // 原本装备图标
    public Layout_EquipmentItemSlot nowForgingItemSlot;
    
    public string lackColor;

    // 素材
    public Phalanx materialItemsPhalanx;

    public float animationDuration;
}
