/*
 * Runs a dialog for buying skill points with diamonds, where each purchase costs more than the
 * last: 10 × (BuyTimes + 1). _Init picks its text by whether the VIP template row for the player's
 * VIP level allows buying. A buy click hides the dialog and then chooses one path. If buying is
 * allowed and affordable, it sends the purchase through HeroProxy. If it is allowed but not
 * affordable, it shows a diamond-shortage alert. If it is not allowed, it opens the diamond shop.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;

public class ExchangeSkillPanel : Panel
{
    /// <summary>
    /// This is the base price step: the first purchase costs 10, the second 20 and the third 30.
    /// </summary>
    private const int BUY_TEN_SKILL_POINT_COST = 10;                                       // 购买技能点花费

    #region Layer UI Objects

    private Layout_ExchangeSkillPanel _mLayout;														        // UI相关层级
    private Layout_ExchangeSkillPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExchangeSkillPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnBack
    {
        get { return _layout.btnBack; }
    }

    public UIButton btnBuy
    {
        get { return _layout.btnBuy; }
    }

    public UILabel text
    {
        get { return _layout.text; }
    }

   public UILabel ok
    {
        get { return _layout.ok; }
    }

    #endregion

    #region Model

    private HeroProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
    }

    #endregion

    protected override void _Init()
    {
        // 事件监听
        Pool.GetComponent<UIEventListener>(this.btnBack).onClick += _OnBtnBack;
        Pool.GetComponent<UIEventListener>(this.btnBuy).onClick += _OnBtnBuy;

        // 文本
        if (Array.Find<VipTplItem>(TPLManager.instance.vipTplItems, item => item.vip_level == PlayerManager.me.playerVipLevel).can_buy_skill > 0)
        {
            // The price shown uses the same formula that _OnBtnBuy checks, for example 30 after
            // two earlier purchases.
            text.text = Basic.Managers.OTManager.Get("Hero_cost_diamond_buy_skill",  (BUY_TEN_SKILL_POINT_COST * (SkillTimeManager.instance.BuyTimes + 1)).ToString());
            ok.text = Basic.Managers.OTManager.Get("Hero_buy");
        }
        else
        {
            // The required VIP level shown is the literal "2" and is not read from the templates.
            text.text = Basic.Managers.OTManager.Get("Hero_need_vip_can_buy", "2");
            ok.text = Basic.Managers.OTManager.Get("Hero_buy");
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(this.btnBack).onClick -= _OnBtnBack;
        Pool.GetComponent<UIEventListener>(this.btnBuy).onClick -= _OnBtnBuy;
    }

    private void _OnBtnBack(UnityEngine.GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_BUY_SKILL_PANEL");
    }

    private void _OnBtnBuy(UnityEngine.GameObject go)
    {
        // The dialog is hidden before any branch runs, so it closes whichever path is taken.
        Facade.Instance.SendNotification("HIDE_BUY_SKILL_PANEL");

        if (Array.Find<VipTplItem>(TPLManager.instance.vipTplItems, item => item.vip_level == PlayerManager.me.playerVipLevel).can_buy_skill > 0)
        {
            // The player's diamonds are compared with the same rising price shown in the text.
            if (PlayerManager.me.playerDiamond >= BUY_TEN_SKILL_POINT_COST * (SkillTimeManager.instance.BuyTimes + 1))
            {
                proxy.SendBuySkill();
            }
            else
            {
                Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
            }
        }
        else
        {
            // Players whose VIP level cannot buy are sent to the diamond shop instead.
            Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
        }
    }
}
