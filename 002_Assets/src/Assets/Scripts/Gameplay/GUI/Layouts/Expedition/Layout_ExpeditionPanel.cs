/*
 * Holds the expedition screen's references: the close, shop, reset, rule and sweep buttons, lists
 * of reward and level buttons, a remaining-count label, the current-turn badge, two fog object
 * lists and a scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_ExpeditionPanel : Layout_Panel
{
    /// <summary>
    /// A serialized int field rather than a const, so the Inspector value is the one used.
    /// </summary>
    public int MAX_LEVEL_NUM;           //一行长度

    //关闭界面
    public UIButton btnClose;

    //关闭小地图界面
    public UIButton btnWebClose;

    //远征商店
    public UIButton btnExpeditionShop;

    //重置远征
    public UIButton btnResetExpedition;

    //远征奖励规则
    public UIButton btnCheckExpeditionRewardRule;

    //一键扫荡
    public UIButton btnWipeExpedition;

    //远征奖励宝箱
    public List<UIButton> btnReward;

    //远征地图建筑
    public List<UIButton> btnExpeditionLevel;

    //剩余次数
    public UILabel txtRemainedCount;

    //正在挑战（远征徽章）
    public GameObject currentTurn;

    //正在挑战的远征中的节点
    public List<GameObject> goFog;
    public List<GameObject> goFog_1;

    public UIScrollView uiScroView;
}
