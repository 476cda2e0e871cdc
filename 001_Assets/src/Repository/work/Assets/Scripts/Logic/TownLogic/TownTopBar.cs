/*
 * Implements the town top bar, with shortcuts for coins, diamonds, stamina, mail and a special
 * activity panel. _Init attaches NGUI UIEventListener callbacks to the buttons and bar sprites,
 * and _Dispose removes the same set. Most clicks play a sound and send a PureMVC notification that
 * opens the matching panel. Pressing the stamina bar shows the stamina hint only while the press
 * is held.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

public class TownTopBar : Repeater
{
    private Layout_TownTopBar _mLayout;
    private Layout_TownTopBar _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_TownTopBar>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// Looked up from the Facade on each access. The 'as' cast yields null if the registered proxy
    /// has another type.
    /// </summary>
    public SuperLotteryProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(SuperLotteryProxy.NAME) as SuperLotteryProxy; }
    }

    public UIButton btnAddCoin
    {
        get
        {
            return _layout.btnAddCoin;
        }
    }

    public UISprite imgCoinBar
    {
        get
        {
            return _layout.imgCoinBar;
        }
    }

    public UIButton btnAddDiamond
    {
        get
        {
            return _layout.btnAddDiamond;
        }
    }
    public UIButton imgAddDiamond
    {
        get
        {
            return _layout.imgAddDiamond;
        }
    }
    public UISprite imgDiamondBar
    {
        get
        {
            return _layout.imgDiamondBar;
        }
    }

    public UIButton btnAddPhyStrength
    {
        get
        {
            return _layout.btnAddPhyStrength;
        }
    }
    public UISprite imgPhyStrengthBar
    {
        get
        {
            return _layout.imgPhyStrengthBar;
        }
    }
    public GameObject barPhyStrengthHint
    {
        get
        {
            return _layout.barPhyStrengthHint;
        }
    }

    public UILabel labBuyStrengthNum
    {
        get
        {
            return _layout.labBuyStrengthNum;
        }
    }
    public UIButton btnMail
    {
        get
        {
            return _layout.btnMail;
        }
    }
    public UIButton btnSpecialActivity
    {
        get
        {
            return _layout.btnSpecialActivity;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnAddCoin).onClick += _OnClickBtnAddCoin;
        // The coin bar sprite shares the button's handler, so tapping either one opens the coin
        // exchange.
        Pool.GetComponent<UIEventListener>(imgCoinBar).onClick += _OnClickBtnAddCoin;

        Pool.GetComponent<UIEventListener>(btnAddDiamond).onClick += _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(imgDiamondBar).onClick += _OnClickBtnAddDiamond;
        // Three separate controls all open the diamond shop.
        Pool.GetComponent<UIEventListener>(imgAddDiamond).onClick += _OnClickBtnAddDiamond;

        Pool.GetComponent<UIEventListener>(btnAddPhyStrength).onClick += _OnClickBtnAddPhyStrength;
        // This uses onPress rather than onClick, so the state argument is true while held and
        // false on release.
        Pool.GetComponent<UIEventListener>(imgPhyStrengthBar).onPress += _OnPressPhyStrengthBar;

       Pool.GetComponent<UIEventListener>(btnSpecialActivity).onClick += _OnClickSpecialActivityBtn;

        Pool.GetComponent<UIEventListener>(btnMail).onClick += _OnClickBtnMail;
        // The hint starts hidden until the stamina bar is pressed.
        barPhyStrengthHint.SetActive(false);
    }
    #region UI相关 设置体力
    private void _OnPressPhyStrengthBar(GameObject go, bool state)
    {
        if (state)
        {
            barPhyStrengthHint.SetActive(true);
        }
        else
        {
            barPhyStrengthHint.SetActive(false);
        }
    }
    private void _OnHoverPhyStrengthBar(GameObject go, bool state)
    {
        if (state)
        {
            barPhyStrengthHint.SetActive(true);
        }
        else
        {
            barPhyStrengthHint.SetActive(false);
        }
    }
    private void _OnClickBtnAddPhyStrength(GameObject go)
    {
        Audio.PlayClickOk();
        // Opens the stamina exchange UI by fetching it from the pool by name. The returned object
        // is not used further here.
        GameObject target = Pool.GetUI("GUI_ExchangePhyStrength");
    }
    #endregion

    #region 按钮点击事件

    private void _OnClickBtnMail(GameObject go)
    {
        Audio.PlayClickOk();
        // If mail has not been fetched yet, this sends a list request and sets isClickUpdate. Once
        // the data has been fetched, the mail panel opens directly.
        if (!GetDataOnce.hadGetData_mail)
        {
            ProtocolManager.instance.SendMessage((int)EGameMsgType.C2WMailGetListReq, null);
            MailManager.instance.isClickUpdate = true;
        }
        else
        {
            Facade.Instance.SendNotification("SHOW_MAIL_PANEL");
        }
    }

    private void _OnClickBtnAddDiamond(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
    }

    /// <summary>
    /// A public entry point for opening the coin exchange without a UI event. The handler ignores
    /// its GameObject argument.
    /// </summary>
    public void OnClickBtnAddCoin()
    {
        _OnClickBtnAddCoin(this.gameObject);
    }

    private void _OnClickBtnAddCoin(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_DIAMOND_EXCHANGE_COIN_PANEL");
    }

    private void _OnClickSpecialActivityBtn(GameObject go)
    {
        // The right bar is hidden even when there is no activity to show.
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");

        // The null check comes first, so getNewActivitysCount is not called when activityList is
        // null.
        if (NewActivityManager.instance.activityList == null || NewActivityManager.instance.getNewActivitysCount() <= 0)
        {
            return;
        }

        Facade.Instance.SendNotification("SHOW_NEW_ACTIVITY_PANEL");
    }
    #endregion

    /// <summary>
    /// Removes each handler that _Init attached. The imgAddDiamond line comes in a different
    /// position, but the order of delegate removals does not matter.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnAddCoin).onClick -= _OnClickBtnAddCoin;
        Pool.GetComponent<UIEventListener>(imgCoinBar).onClick -= _OnClickBtnAddCoin;

        Pool.GetComponent<UIEventListener>(btnAddDiamond).onClick -= _OnClickBtnAddDiamond;
        Pool.GetComponent<UIEventListener>(imgDiamondBar).onClick -= _OnClickBtnAddDiamond;

        Pool.GetComponent<UIEventListener>(btnAddPhyStrength).onClick -= _OnClickBtnAddPhyStrength;
        Pool.GetComponent<UIEventListener>(imgPhyStrengthBar).onPress -= _OnPressPhyStrengthBar;

        Pool.GetComponent<UIEventListener>(btnSpecialActivity).onClick -= _OnClickSpecialActivityBtn;
        Pool.GetComponent<UIEventListener>(imgAddDiamond).onClick -= _OnClickBtnAddDiamond;

        Pool.GetComponent<UIEventListener>(btnMail).onClick -= _OnClickBtnMail;
    }

}
