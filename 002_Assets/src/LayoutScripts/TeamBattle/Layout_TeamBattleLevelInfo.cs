using UnityEngine;

/// <summary>
/// A plain MonoBehaviour rather than a Layout_Panel, unlike most panel layouts here.
/// </summary>
public class Layout_TeamBattleLevelInfo : MonoBehaviour {

    /// <summary>
    /// 关卡名字
    /// </summary>
    public UILabel txtBattleName;

    /// <summary>
    /// 排行榜按钮
    /// </summary>
    public UIButton btnRanking;

    /// <summary>
    /// 关卡描述
    /// </summary>
    public UILabel txtBattleDesc;

    /// <summary>
    /// 消耗精力
    /// </summary>
    public UILabel txtEnergyCost;

    /// <summary>
    /// 敌人盒子
    /// </summary>
    public PhalanxBox phxboxEnemy;

    /// <summary>
    /// 奖励盒子
    /// </summary>
    public PhalanxBox phxboxThings;

    /// <summary>
    /// 攻击按钮
    /// </summary>
    public UIButton btnFight;



    //--------(boss才是有的参数)------
    /// <summary>
    /// 玩家头像
    /// </summary>
    public UISprite imgPlayerIcon;
    /// <summary>
    /// Frame for imgPlayerIcon, kept as its own sprite so the two can be set separately.
    /// </summary>
    public UISprite imgPlayerIconFrame;

    /// <summary>
    /// 玩家名字
    /// </summary>
    public UILabel txtPlayerName;

    /// <summary>
    /// boss状态
    /// </summary>
    public UILabel txtStatus;

    /// <summary>
    /// 排名信息
    /// </summary>
    public UILabel txtOrderInfo;

    /// <summary>
    /// 玩家信息
    /// </summary>
    public GameObject goStatusInfo;
}
