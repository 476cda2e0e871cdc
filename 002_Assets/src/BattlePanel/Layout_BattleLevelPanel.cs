using UnityEngine;

/// <summary>
/// Adds the sweep and elite-count widgets to the fields inherited from Layout_BaseBattleLevelPanel.
/// Unity binds each field by its name, so renaming one drops its Inspector reference.
/// </summary>
public class Layout_BattleLevelPanel : Layout_BaseBattleLevelPanel {
    public UIButton btnWebClose;
    /// <summary>
    /// 扫荡按钮1
    /// </summary>
    public UIButton btnWipe;

    /// <summary>
    /// 扫荡按钮2
    /// </summary>
    public UIButton btnWipe10;

	/// <summary>
	/// 购买精英关卡次数的按钮
	/// </summary>
	public UIButton btnAddEliteTime;

    //Sprite组件
    public UISprite spWipe;//扫荡按钮上UI组件
    public UISprite spWipe10;//10扫荡按钮上UI组件

    //gameobject
    public GameObject goWipeParent;//扫荡容器

    public GameObject goRemainWipeTimesParent;//剩余扫荡时间父容器

    //Label
    public UILabel txtWipeCount;//扫荡的次数
    public UILabel txtRemainWipeTimes;

	/// <summary>
	/// 精英副本剩余的攻击次数
	/// </summary>
	public UILabel txtEliteRemainTimes;

	/// <summary>
	/// 精英副本攻击次数的父级组件
	/// </summary>
	public GameObject goEliteEnterCount;



    /// <summary>
    /// ipad上战斗面板动画0到1的缩放比例(1)
    /// </summary>
    public float scale;

	public UILabel txtActiveDifficulty;
	public UIButton btnBestRecord;

    public UILabel txtPlayerName;

    public UILabel txtPlayerLv;
}
