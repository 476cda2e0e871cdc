using UnityEngine;

/// <summary>
/// Each of the three reward tiers gets its own Phalanx and value label. One more Phalanx holds the
/// player's bets.
/// </summary>
public class Layout_SuperLotteryResultPanel : Layout_Panel {

	public UIButton btnClose;//关闭按钮

    public UIButton btnGetReward;//领取奖励按钮

    public UIButton btnHelp; //帮助按钮

    public Phalanx myBetphalanx; //竖的方阵

    public Phalanx firstRewardPhalanx; //1等奖方阵

    public Phalanx secondRewardPhalanx; //2等奖方阵

    public Phalanx thirdRewardPhalanx; //3等奖方阵

    //三等奖展示的数值
    public UILabel txtFirstReward;//1等奖显示的数值

    public UILabel txtSecondReward;//2等奖显示的数值

    public UILabel txtThirdReward;//3等奖显示的数值
}
