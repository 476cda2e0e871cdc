/*
 * Reward panel with a close button and one Layout_PVPRewardItem reference.
 */
using UnityEngine;

public class Layout_PVPRewardPanel : Layout_Panel
{
    public UIButton btnClose;
    public Layout_PVPRewardItem item; //两个item 一个是自己的rank段的奖励 一个是最高的
}
