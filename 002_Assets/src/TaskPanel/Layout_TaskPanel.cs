/*
 * Task list panel: AsynPhalanx rows in a scroll view, a title label and a close button.
 */
using UnityEngine;

public class Layout_TaskPanel : Layout_Panel {

    public AsynPhalanx phalanx;               //任务列表方阵

    public UIButton CancelBtn;               //关闭页面按钮

    public UILabel titil;                   //标题文字

    public UIScrollView scrollView;        //滑动区域

}
