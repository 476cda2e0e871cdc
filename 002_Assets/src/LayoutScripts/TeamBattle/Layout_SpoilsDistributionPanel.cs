/*
 * Spoils distribution panel: an AsynPhalanx list, a close button and a scroll view.
 */
using UnityEngine;

public class Layout_SpoilsDistributionPanel : Layout_Panel {

    public AsynPhalanx phalanx;   //方阵   

    public UIButton CancelBtn;  //关闭按钮   

    public UIScrollView scrollView;   //scrollview
}
