/*
 * Gathers the Inspector references for the enchanting screen: hero photo and name, help, enchant,
 * hero-select and one-click buttons, and current and next level labels. It also holds equipment
 * labels with a list of EquipDetail slots, a notice, a progress player with its percentage label,
 * cost labels, parent objects, colours and positions. Neither class here declares methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_EnchantingPanel : Layout_Panel
{
    //英雄相关
    public Layout_HeroPhoto heroPhoto;
    public UILabel txtHeroName;

    public UIButton btnHelp;
    public UIButton btnEnchanting;
    public UIButton btnSelectHero;

    // 一键增幅
    public UIButton btnQuickEnchant;
    public GameObject goQuickEnchantParent;
    public UILabel txtDiamondCost;          // 当前增幅值
    
    public UIButton btnClose;
    public UIButton btnWebClose;

    //增幅描述与属性
    public UILabel txtCurrentEnchantingLevel;
    public UILabel txtNextEnchantingLevel;
    
    //装备相关
    public UILabel txtEquipName;
    public UILabel txtEquipLevel;
    public UILabel txtEquipInfo;
    public List<EquipDetail> equips;//装备列表图标
    public AsynPhalanx phalanx;
    public GameObject goEquipDesParent;

    //公告
    public UILabel txtNotice;
    public GameObject goNoticeParent;

    //增幅
    public ProgressAnimationPlayer slider;
    public UILabel txtEnchantingProcess;            // 进度条中的百分数

    //消耗
    public UILabel txtCost;                         // 总消耗 （增幅费用）
    public UILabel txtBackPackDes;

    public GameObject enchantingParent;     //如果显示增幅描述和属性隐藏此节点
    // 如果能看到进度条则隐藏enchantingParent节点
    public GameObject enchantingProcessParent;
    
    public Color _noticeColor;
    public GameObject goIcon;

    public Color32 desColor;
    public Color32 addColor;
    public Vector3 hasMaterialCostPos;
    public Vector3 noMaterialCostPos;

    public UISprite imgGoodsBg;
}

//装备的表现
[System.Serializable]
public class EquipDetail 
{
    /// <summary>
    /// EquipDetail is Serializable so Unity stores and shows each entry of the equips list in the
    /// Inspector; each entry groups one slot's widget, button, sprites and star container.
    /// </summary>
    public UIWidget widget;
    public UIButton btnParent;

    public UISprite imgIcon;
    public UISprite imgFrame;
    public Phalanx starPhalanx;
}
