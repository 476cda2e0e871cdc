using UnityEngine;

public class Layout_ExpeditionOtherHeroTeamPanel : Layout_Panel {
    //战斗按钮
    public UIButton btnFight;                //挑战按钮

    //关闭按钮
    public UIButton btnClose;                //关闭按钮

    //基本信息
    public UILabel txtGuildName;             //所在公会的名称
    public UILabel txtPlayerName;            //玩家的名称
    public UILabel txtPlayerLevel;           //玩家的等级
    /// <summary>
    /// Labels and icon for the other player's info, with the hero list below as a Phalanx.
    /// </summary>
    public UISprite pngPlayerIcon;           //玩家的头像
    
    //英雄列表
    public Phalanx phalanx;
}
