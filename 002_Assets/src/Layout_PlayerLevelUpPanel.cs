/*
 * Level-up panel where each stat uses a UILabel array sized in the inspector, plus a close button.
 */
using UnityEngine;

public class Layout_PlayerLevelUpPanel : Layout_Panel
{
    public UILabel[] txtPlayerLevel; //显示玩家的等级

    public UILabel[] txtCurrentPs;
    public UILabel[] txtCurrentMaxPs; //当前玩家的体力和体力最大值

    public UILabel[] txtHeroLimit;//玩家当前等级的英雄限制等级

    public UIButton btnClose;
}
