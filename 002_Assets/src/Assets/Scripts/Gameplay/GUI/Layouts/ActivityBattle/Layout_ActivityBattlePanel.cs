/*
 * Extends the battle-level panel layout with a list container, two arrow buttons, a centring
 * helper and a close button.
 */
using UnityEngine;

//活动副本主页
public class Layout_ActivityBattlePanel : Layout_BaseBattleLevelPanel {
    public AsynPhalanx phalanx; //活动列表
    public UIButton btnRight;
    public UIButton btnLeft;
    public UICenterOnChild uiCenterOnChild;
    public UIButton btnWebClose;
}
