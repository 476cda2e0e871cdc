using UnityEngine;

/// <summary>
/// One seven-day task row with its claim button, progress label and reward box.
/// </summary>
public class Layout_SevenActivityItem : MonoBehaviour {

    public UIButton btnClaim; //领取

    public UILabel txtTask; //任务

    public UILabel txtProgress; //进度

    public UILabel txtBtnClaim; //按钮的说明

    public PhalanxBox rewards; //奖励

    public UISprite img_Mask; //遮罩
}
