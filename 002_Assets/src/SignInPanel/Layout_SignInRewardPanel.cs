/*
 * Sign-in reward panel holding a single prompt label.
 */
using UnityEngine;

public class Layout_SignInRewardPanel : Layout_Panel {

    public UILabel txtSignInReward; //签到提示


}
