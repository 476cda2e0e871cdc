using UnityEngine;

public class Layout_AgainPanel : Layout_Panel {
	public UIButton close; //关闭申请列表
    public UIButton again; //再来一次

    public UIButton btnLookAgain; // 查看录像
    public UIButton btnFightDataRecord; //战力录像
    public UIButton btnExitReplay; //退出录像

    public UILabel name1; //自己的名字
    public UILabel level1; //自己的等级
    public UISprite imgItem1; //自己的头像
    public UISprite winOrLose1; //自己输赢

    public UILabel name2; //对方的名字
    public UILabel level2; //对方的等级
    public UISprite imgItem2; //对方的头像
    public UISprite winOrLose2; //对方输赢

    public Phalanx ph1; //自己的英雄列表
    public Phalanx ph2; //对方的英雄列表

    /// <summary>
    /// The victory and failure sprite names are plain strings set in the inspector; nothing here
    /// checks them.
    /// </summary>
    public string victorySpriteName;
    public string failedSpriteName;

    /// <summary>
    /// goParent1 and goParent2 mirror the two sides above.
    /// </summary>
    public GameObject goParent1;
    public GameObject goParent2;
};
