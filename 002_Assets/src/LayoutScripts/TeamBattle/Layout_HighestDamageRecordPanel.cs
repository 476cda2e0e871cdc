using UnityEngine;

/// <summary>
/// fastestComplete and firstBlood are separate root objects, so each section can be shown or hidden
/// independently of the other.
/// </summary>
public class Layout_HighestDamageRecordPanel : Layout_Panel {

    /// <summary>
    /// 最快击杀 根节点
    /// </summary>
    public GameObject fastestComplete;

    /// <summary>
    /// 首次击杀 根节点
    /// </summary>
    public GameObject firstBlood;

    public UISprite fastGuildIcon; //最快击杀工会头像

    public UISprite fastGuildFrame; //最快击杀工会头像边框

    public UILabel fastGuildName; //最快击杀工会名字

    public UILabel fastGuildId; //最快击杀工会ID

    public UILabel txtCompleteTime; //工会击杀boss的时间

    public UILabel txtLevelName; //等级名字和数值

    public UIScrollView scrollView; //滚动视图

    public UISprite headIcon;              //头部头像

    public UISprite headFrame;             //头部边框

    public UILabel txtLevelNum;            //玩家等级

    public GameObject levelImg1;             //等级图片

    public GameObject levelImg2;             //等级图片

    public UILabel txtPlayerName;          //玩家名字

    public UILabel txtGuildName;           //玩家工会名字

    public UILabel txtDate;                //伤害数值

    public AsynPhalanx phalanx;            //方阵

    public GameObject content;             //方阵的父节点

    /// <summary>
    /// positions is an Inspector-set array. Its length is not tied to any other field here.
    /// </summary>
    public Vector3[] positions;   //位置
}
