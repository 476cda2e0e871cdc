using UnityEngine;

/// <summary>
/// Apply queue panel. It shares the apply button, apply label and greenMask trio with
/// Layout_SpoilItem.
/// </summary>
public class Layout_SpoilApplicationQueuePanel : Layout_Panel {

	public AsynPhalanx phalanx;   //方阵   

    public UIButton CancelBtn;  //关闭按钮   

    public UIScrollView scrollView;   //scrollview

    public GameObject reward;       //奖励

    public UILabel txtSpoilNum;     //战利品数量

    public UILabel txtTime;         //活动时间 原来的时间和现在的时间

    public UILabel txtRankNum;      //上周的排名

    public UIButton btnApply;       //生请按钮

    public UILabel txtApply;        //申请名字

    public GameObject greenMask;      //遮罩
}
