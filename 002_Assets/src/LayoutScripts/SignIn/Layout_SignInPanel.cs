/*
 * Sign-in panel: an AsynPhalanx, day-count and month labels, and info and close buttons.
 */
using UnityEngine;

public class Layout_SignInPanel : Layout_Panel {

    public AsynPhalanx phalanx; //方阵

    public UILabel txtSignTimeCount;//签到天数

    public UILabel txtCurrentMounth;//显示本月的月份

    public UIButton btnSignRewardInfo;

    public UIButton btnClose;
}
