/*
 * Displays the first-recharge reward popup. On init it hides the body, binds the close and shop
 * buttons, and fills the rewards from the first reward group of the first-recharge activity
 * config. The group's first item goes to a separate hero slot and the rest go into a grid of up to
 * five columns. Both buttons pop the town UI state and send the hide notification, and the shop
 * button also opens the diamond shop.
 */
using UnityEngine;
using JsonFx.Json;
using PureMVC.Patterns;
using System.Collections.Generic;


public class FirstRechargePanel : Panel {

    private Layout_FirstRechargePanel _mLayout;
    private Layout_FirstRechargePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FirstRechargePanel>();
            }
            return _mLayout;
        }
    }
    private UIButton _closeBtn
    {
        get
        {
            return _layout.closeBtn;
        }
    }
    private UIButton _goToShopBtn
    {
        get
        {
            return _layout.GoToShopBtn;
        }
    }
    private GameObject _body
    {
        get
        {
            return _layout.body;
        }
    }
    private PhalanxBox _rewardList
    {
        get
        {
            return _layout.rewardList;
        }
    }
    private GameObject _heroRewardItem
    {
        get
        {
            return _layout.heroItem;
        }
    }
    private int MAX_COLUMNS_NUM = 5;
    protected override void _Init()
    {
        base._Init();
        HideBody();
        // The handlers are assigned rather than added, so a reused panel ends up with one handler
        // per button, not one per init.
        Pool.GetComponent<UIEventListener>(_closeBtn).onClick = OnClickCloseBtn;
        Pool.GetComponent<UIEventListener>(_goToShopBtn).onClick = OnClickGoToShopBtn;
        UpdateFirstRechargePanel();
    }

    public void OnClickCloseBtn(GameObject go)
    {
        Facade.Instance.SendNotification(TownNotes.POP_TOWNUI_STATE, TownUIBase.State.Bar_DisableMenu);

        Facade.Instance.SendNotification(FirstRechargeNotes.HIDE_FIRSTRECHARGE_PANEL);
    }
    /// <summary>
    /// 跳到钻石界面
    /// </summary>
    public void OnClickGoToShopBtn(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.POP_TOWNUI_STATE, TownUIBase.State.Bar_DisableMenu);
        Facade.Instance.SendNotification(FirstRechargeNotes.HIDE_FIRSTRECHARGE_PANEL);
        Facade.Instance.SendNotification(ShopNotes.SHOW_DIAMONDSHOP);//显示钻石界面
    }

    public void HideBody()
    {
        if (null != _body)
        {
            _body.SetActive(false);
        }
    }

    public void ShowBody()
    {
        if (null != _body)
        {
            _body.SetActive(true);
        }
    }

    public void UpdateFirstRechargePanel()
    {
        ShowBody();
        Activity activityInfo = NewActivityManager.instance.GetActivityCfg(NewActiveType.firstReCharge);
        NewActivityRewardSpec[] rewardsList = activityInfo.rewards;
        List<GoodsSpec> goodList = new List<GoodsSpec>();
        for (int i = 0; i < rewardsList[0].items.Length; i++)
        {
            goodList.Add(rewardsList[0].items[i]);
        }
        // The grid holds every item except the first. With 6 items it gets ceil(6 / 5) = 2 rows, 5
        // columns and a count of 5, filled from items 1 through 5.
        _rewardList.Reset(Mathf.CeilToInt(rewardsList[0].items.Length / (float)MAX_COLUMNS_NUM), MAX_COLUMNS_NUM, rewardsList[0].items.Length-1 );
        List<GameObject> itemlistGo = new List<GameObject>();

        // Item 0 fills the hero slot, so the group is expected to hold at least one item.
        HeroRewardItem heroRewardttem = Pool.GetComponent<HeroRewardItem>(_heroRewardItem);
        heroRewardttem.UpdateContent(rewardsList[0].items[0]);
        for (int i = 0; i < _rewardList.items.Count; i++)
        {
            HeroRewardItem heroRewardt = Pool.GetComponent<HeroRewardItem>(_rewardList.items[i]);
            // Grid slot i shows item i + 1 because item 0 has already gone to the hero slot.
            heroRewardt.UpdateContent(rewardsList[0].items[i+1]);
        }
    }

    public void HideFirstRechargePanel() { }
}
