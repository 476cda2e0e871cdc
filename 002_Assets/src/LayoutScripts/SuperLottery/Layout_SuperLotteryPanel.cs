using UnityEngine;

/// <summary>
/// MAX_ROW and MAX_COLUM are Inspector ints, so the grid size comes from the prefab, not from
/// constants in code.
/// </summary>
public class Layout_SuperLotteryPanel : Layout_Panel {

    public int MAX_ROW;

    public int MAX_COLUM;

    public UIButton btnClose; //关闭

    public UIButton btnProstrate;//拜一拜

    public UIButton btnHelp;//帮助按钮

    public UIButton btnChange;//重新摇钱树

    public UILabel txtAllBounds;//本局的奖励总数

    public AsynPhalanx phalanx;//中间方阵 用来存放12*9
    public Phalanx myBetsPhalanx; //神龙 的彩蛋 用来存放 6*2


    public GameObject goSuperLotteryBetParent;  //超级赌注的父节点

    public GameObject goSuperLotteryDiamondParent; //钻石说明父花点

    public GameObject goFxParent; //特效可以移动的父节点

    public GameObject goMask; //遮罩
}
