/*
 * Adds sweep controls to the battle-level panel layout: two sweep buttons (btnWipe, btnWipe10)
 * with their sprites, cost and remaining-count labels, and parent objects.
 */
using UnityEngine;

public class Layout_ActivityLevelPanel : Layout_BaseBattleLevelPanel {
    // 扫荡
    public UIButton btnWipe;
    public UIButton btnWipe10; 
    public UISprite spWipe;
    public UISprite spWipe10;

    public GameObject goWipeParent;
    public GameObject goRemainWipeTimesParent;

    public UILabel txtWipeCount;            // 扫荡费用
    public UILabel txtRemainWipeTimes;      // 剩余扫荡次数
}
