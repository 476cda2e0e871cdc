using UnityEngine;

/// <summary>
/// Player profile panel. Every field is an Inspector reference that Unity binds by field name, so
/// renaming a field loses its link.
/// </summary>
public class Layout_PlayerPanel : Layout_Panel
{
    public UISprite playerIcon;
    public UILabel txtPlayerName;	//玩家姓名 显示
    public UILabel txtPlayerLevel;	//玩家等级
    public UILabel txtPlayerExp;	//玩家经验
    public UILabel txtHeroLevelLimit;	//玩家等级上限
    public UILabel txtPlayerId;	//玩家ID
    public UILabel txtPlayerGuild; //玩家公会

    public UILabel txtPlayerGuildID;	//玩家公会id
    public UILabel txtGuild;

    public UIButton btnClose;
    public UIButton btnMotifyName;	//修改名字按钮

    public UIButton btnMotifyPlayerIcon;	//修改头像按钮
    public UIButton btnExit;				//退出游戏按钮

    public UIButton btnExitGuild;           //退出公会按钮

    public UIButton btnBlindEmail;          //绑定邮箱按钮

    public UIButton btnSystemSeting;        //个人信息设置按钮

    public GameObject objGuild;         //工会
    public UIAtlas uiAtlas;        //头像
    public UILabel txtExit;//退出
}
