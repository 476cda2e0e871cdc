using UnityEngine;
/// <summary>
/// Unity binds these fields by name, so renaming m_spBoss or any other field drops its Inspector
/// link even if the type stays the same.
/// </summary>
public class Layout_ShopPanel : Layout_Panel
{
    public UIButton btnClose;  //关闭按钮

    public UIButton btnWebClose;//ev按钮

    public UIButton RefreshBtn;//刷新按钮

    public UIButton upBtn; //向上翻页

    public UIButton nextBtn;//向下翻页

    public PhalanxBox m_PhalanxBox;//Box

    public UILabel m_lapShopName;//显示商店名称(对应：“LabNowShopTitleName”)

    public UISprite m_spBoss; //商店图标(对应：“SPBoss”) ok 不会随商店变

    public UISprite m_spCurrencyType; //显示商店货币的类型(对应：“SPMoneyType”)

    public UILabel m_labCurrencyNum;  //显示当前道具货币的持有数量(对应：“LabPlayerMoneyNum”)

    public UISprite m_spCurrencyBg;   //显示货币图片背景

    public UILabel m_labUpdateTime;   //商店下次刷新时间(对应：“LabBossShopPVPTimeNum”)

    public GameObject m_objSpeak;     //商店人物图标

    public UIScrollView m_ScrollView;
}
