using UnityEngine;

/// <summary>
/// Settings panel. Buttons and labels come in matching pairs, such as m_btnStrength1 and
/// m_labStrength1, so adding an entry means adding both fields and wiring each one in the
/// Inspector. Sound also has a third field, m_spSound.
/// </summary>
public class Layout_SystemSetingPanel : Layout_Panel {

    /// <summary>
    /// 关闭界面按钮
    /// </summary>
    public UIButton m_btnClose;

    /// <summary>
    /// 兑换按钮
    /// </summary>
    public UIButton m_btnExchange;

    /// <summary>
    /// 邀请按钮
    /// </summary>
    public UIButton m_btnInvitation;

    /// <summary>
    /// 声音按钮
    /// </summary>
    public UIButton m_btnSound;

    /// <summary>
    /// 体力补充按钮1
    /// </summary>
    public UIButton m_btnStrength1;

    /// <summary>
    /// 体力补充按钮2
    /// </summary>
    public UIButton m_btnStrength2;

    /// <summary>
    /// 商店按钮1
    /// </summary>
    public UIButton m_btnShop1;

    /// <summary>
    /// PVP请求按钮
    /// </summary>
    public UIButton m_btnPVP;

    /// <summary>
    /// 完全补充体力按钮
    /// </summary>
    public UIButton m_btnFullPhyStrength;

    /// <summary>
    /// 完全补充技能按钮
    /// </summary>
    public UIButton m_btnFullSkillPoint;

    /// <summary>
    /// 体力补充标签1
    /// </summary>
    public UILabel m_labStrength1;

    /// <summary>
    /// 体力补充标签2
    /// </summary>
    public UILabel m_labStrength2;

    /// <summary>
    /// 商店标签1
    /// </summary>
    public UILabel m_labShop1;

    /// <summary>
    /// PVP标签1
    /// </summary>
    public UILabel m_labPVP;

    /// <summary>
    /// 完全补充体力标签
    /// </summary>
    public UILabel m_labFullPhyStrength;

    /// <summary>
    /// 完全补充技能标签
    /// </summary>
    public UILabel m_labFullSkillPoint;

    /// <summary>
    /// 音效标签
    /// </summary>
    public UILabel m_labSound;

    /// <summary>
    /// 音效图标
    /// </summary>
    public UISprite m_spSound;

    /// <summary>
    /// 弹幕标签
    /// </summary>
    public UILabel m_labBarrage;

    /// <summary>
    /// 弹幕按钮
    /// </summary>
    public UIButton m_btnBarrage;
}
