using UnityEngine;
using System.Collections.Generic;

public class Layout_FormationPanel : Layout_Panel {
    public UILabel txtPower; //整支军团战斗力

    public AsynPhalanx firstPhalanx; //前排的列表
    public AsynPhalanx secondPhalanx; //中排的列表
    public AsynPhalanx thirdPhalanx; //后排的列表

    /// <summary>
    /// The mercenary lists mirror the three own-hero lists row for row.
    /// </summary>
    public AsynPhalanx firstMercenaryPhalanx; //前排助战英雄的列表
    public AsynPhalanx secondMercenaryPhalanx; //中排助战英雄的列表
    public AsynPhalanx thirdMercenaryPhalanx; //后排助战英雄的列表

    public UIButton btnClose; //关闭
    public UIButton btnWebClose; //路径界面关闭
    public UIButton btnFight; //战斗按钮
    public UILabel txtfight; //战斗文本
    public UISprite imgFight; //战斗箭头
    public UISprite imgConfirm; // 确定按钮，无数学版本时只是从原型按钮移到这里

    /// <summary>
    /// The expedition limit text is a separate label from txtShowTips below.
    /// </summary>
    public UILabel txtExpeditionLimit;

    /// <summary>
    /// 选中Button的depth
    /// </summary>
    public int btnMenuSeletedDepth;

    /// <summary>
    /// 未选中Button的depth
    /// </summary>
    public int btnMenuUnselectDepth;

    public UIScrollView uiScrollView;

    /// <summary>
    /// The light sprites are a list sized in the inspector; nothing here checks for an empty list.
    /// </summary>
    public List<UISprite> animationLight;

    /// <summary>
    ///  hover 时的颜色
    /// </summary>
    public Color hoverColor;
    /// <summary>
    /// 不同Item的选中框背景名字
    /// </summary>
    public string offsetSpriteName;
    /// <summary>
    /// 选中框偏移量
    /// </summary>
    public int offset;
    
    /// <summary>
    /// 阵形按钮
    /// </summary>
    public Phalanx phalanxBtn;
    public GameObject goTeamBtnParent;

    /// <summary>
    /// The reset and guild-team-save buttons are separate from btnFight above.
    /// </summary>
    public UIButton btnResetTeam;
    public UIButton btnGuildTeamSave;

    // 敌人阵形
    public Phalanx enemyPhalanx;

    public UILabel txtTeamNum;          // 领队战力
    public GameObject goTimeParent;     // 掠夺倒计时父体
    public UILabel txtTimeCount;        // 掠夺倒计时
    public UILabel txtShowTips;
}
