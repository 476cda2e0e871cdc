/*
 * One day cell of the sign-in calendar. AsynPhalanx assigns a template entry through the data
 * property, and that redraws the cell. The cell picks its icon, count and VIP caption, then uses
 * SignInProxy's today_get_reward_count and get_times to mark the day as claimed (masked),
 * claimable or waiting. A click repeats the same tests. A claimable day sends GET_SIGNIN_REWARD. A
 * VIP bonus the player can't reach yet opens an alert that leads to the diamond shop. Any other
 * day opens the info popup for that day.
 */
using UnityEngine;
using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SignInRewardItem : MonoBehaviour, IAsynPhalanxItem<Daily_sign_tpl_list>
{
    /// <summary>
    /// Goods of this type get the extra back light.
    /// </summary>
    private const int HREO_TYPE = 6;

    Layout_SignInRewardItem _mLayout;
    Layout_SignInRewardItem _layout
    {
        get
        {
            if (null == _mLayout)
            {
                _mLayout = GetComponent<Layout_SignInRewardItem>();
            }
            return _mLayout;
        }
    }

    public SignInProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        }
    }

    /// <summary>
    /// The 1-based day number taken from the entry id and compared with get_times throughout.
    /// </summary>
    int _day;
    /// <summary>
    /// 奖品数量文本
    /// </summary>
    public UILabel txtItemCount
    {
        get
        {
            return _layout.txtItemCount;
        }
    }

    /// <summary>
    /// 已领取显示
    /// </summary>
    public GameObject goIsReceive
    {
        get
        {
            return _layout.goIsReceive;
        }
    }

    /// <summary>
    /// vip文本
    /// </summary>
    private UILabel _txtVipLevel;

    /// <summary>
    /// vip文本
    /// </summary>
    private UILabel _txtVipDouble;

    /// <summary>
    /// 一倍领取中信息
    /// </summary>
    private GameObject _objVipInfo;

    /// <summary>
    /// 奖品物品icon
    /// </summary>
    public UISprite pngReawrdItem
    {
        get
        {
            return _layout.pngReawrdItem;
        }
    }

    /// <summary>
    /// 底板
    /// </summary>
    public UISprite pngItemGrade
    {
        get
        {
            return _layout.pngItemGrade;
        }
    }

    /// <summary>
    /// 底板遮罩
    /// </summary>
    public UISprite pngMask
    {
        get
        {
            return _layout.pngMask;
        }
    }
    /// <summary>
    /// 底板
    /// </summary>
    public UISprite pngBg
    {
        get
        {
            return _layout.pngBg;
        }
    }

    /// <summary>
    /// 角标
    /// </summary>
    public UISprite imgPart
    {
        get
        {
            return _layout.imgPart;
        }
    }

    /// <summary>
    /// 可领取显示
    /// </summary>
    public GameObject goCanReceive
    {
        get
        {
            return _layout.goCanReceive;
        }
    }
    public Color oneTimeColor
    {
        get
        {
            return _layout.oneTimeColor;
        }

    }

    /// <summary>
    /// 高雅额外光圈
    /// </summary>
    public GameObject backLight
    {
           get
           {
               return _layout.backLight;
           }
    }

    private Daily_sign_tpl_list _daily_sign_tpl_list;
    /// <summary>
    /// The setter redraws on every non-null assignment, even when the same entry is assigned again.
    /// </summary>
    public Daily_sign_tpl_list data 
    {
        get
        {
            return _daily_sign_tpl_list;
        }
        set
        {
            if (_daily_sign_tpl_list != value)
            {
                _daily_sign_tpl_list = value;
            }

            if (_daily_sign_tpl_list != null)
            {
                UpdateSignInRewardItem(_daily_sign_tpl_list);
            }
        }
    }

    /// <summary>
    /// Finds the two VIP caption labels and the VipInfo object by child name, once per instance.
    /// </summary>
    private void Awake()
    {
        if (null == _txtVipLevel)
        {
            _txtVipLevel = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtVipLevel");
        }

        if (null == _txtVipDouble)
        {
            _txtVipDouble = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtVipDouble");
        }

        if (null == _objVipInfo)
        {
            _objVipInfo= UIUtil.GetChildByName<Transform>(this.gameObject, "VipInfo").gameObject;
        }
    }

    /// <summary>
    /// The click handler added here is removed in OnDestroy.
    /// </summary>
    void Start()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickRewardItem;
    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickRewardItem;
        _daily_sign_tpl_list = null;
    }

    public void UpdateSignInRewardItem(Daily_sign_tpl_list daily_sign_tpl_list)
    {
        _daily_sign_tpl_list = daily_sign_tpl_list;
        _day = daily_sign_tpl_list.id;

        // Every visual state is reset first, because the branches below only switch things on and
        // the same cell is redrawn on each assignment.
        SetMask(false);
        goIsReceive.SetActive(false);
        goCanReceive.SetActive(false);
        pngBg.color = Color.white; ;


        UIUtil.SetItemSprite(pngReawrdItem, pngItemGrade, imgPart, ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id));

        GoodsEntity itemGoodsEntity = ItemManager.instance.GetGoodsEntity(daily_sign_tpl_list.good_id);
        // The back light shows for goods of type HREO_TYPE and is hidden otherwise.
        if (itemGoodsEntity.type == HREO_TYPE)
        {
            backLight.SetActive(true);
        }
        else
        {
            backLight.SetActive(false);
        }

        // No claim today: the day after get_times is claimable and earlier days show as claimed.
        // With get_times 3, day 4 is claimable, days 1 to 3 are masked, and later days stay plain.
        if (proxy.dailySignData.today_get_reward_count == 0)
        {
            if(_day== proxy.dailySignData.get_times+1)
            {
                goCanReceive.SetActive(true);
            }
            else if (_day < proxy.dailySignData.get_times+1)
            {
                SetMask(true);
                goIsReceive.SetActive(true);
            }
        }
        else if (proxy.dailySignData.today_get_reward_count == 1)
        {
            ///领取奖励1次
            if (_day == proxy.dailySignData.get_times)
            {
                //今天是
                if (daily_sign_tpl_list.least_vip > 0)
                {
                    // After one claim, today's day equals get_times. A VIP bonus day is tinted
                    // oneTimeColor and becomes claimable again once the player's VIP level reaches
                    // least_vip. A day without a bonus shows as claimed.
                    pngBg.color = oneTimeColor;
                    if (PlayerManager.me.playerVipLevel >= daily_sign_tpl_list.least_vip)
                    {
                        goCanReceive.SetActive(true);
                        goIsReceive.SetActive(false);
                        SetMask(false);
                        pngMask.gameObject.SetActive(false);
                    }
                }
                else
                {
                    SetMask(true);
                    goIsReceive.SetActive(true);
                }
            }
            else if (_day < proxy.dailySignData.get_times)
            {
                SetMask(true);
                goIsReceive.SetActive(true);
            }
        }
        else if (proxy.dailySignData.today_get_reward_count == 2)//2次
        {
            // Both claims used today: every day up to and including get_times shows as claimed.
            if (_day <= proxy.dailySignData.get_times)
            {
                SetMask(true);
                goIsReceive.SetActive(true);
            }
        }

        txtItemCount.text = "x" + daily_sign_tpl_list.num;//奖品数量

        // Template type 0 hides the VIP caption. Any other type shows the required level and the
        // double-reward text.
        if (daily_sign_tpl_list.type == 0)//vip信息
        {
            _objVipInfo.SetActive(false);
        }
        else
        {
            _objVipInfo.SetActive(true);
            _txtVipLevel.text = OTManager.Get("singin_vip_level", daily_sign_tpl_list.least_vip.ToString());
            _txtVipDouble.text = OTManager.Get("singin_vip_double");
        }
    }

    /// <summary>
    /// Turning the mask on greys the count text; turning it off makes it white again.
    /// </summary>
    void SetMask(bool isEnable)
    {
        pngMask.gameObject.SetActive(isEnable);
        if (isEnable)
            txtItemCount.color = Color.gray;
        else
            txtItemCount.color = Color.white;
    }

    /// <summary>
    /// The claim test mirrors the display rules: either the next day with no claim today, or
    /// today's VIP bonus day after one claim with the player's VIP level at least least_vip. For
    /// example, with get_times 3 and one claim, day 3 with least_vip 2 is claimable at VIP 2 or
    /// higher.
    /// </summary>
    void _OnClickRewardItem(GameObject go)
    {
        Audio.PlayClickOk();
        //1、领取奖品
        if ((proxy.dailySignData.today_get_reward_count == 0 && _day - proxy.dailySignData.get_times == 1)
            || (proxy.dailySignData.today_get_reward_count == 1 && PlayerManager.me.playerVipLevel >= _daily_sign_tpl_list.least_vip && _daily_sign_tpl_list.least_vip > 0 && _day - proxy.dailySignData.get_times == 0))
        {
            Facade.Instance.SendNotification(SignInNote.GET_SIGNIN_REWARD);
        }
        else if (proxy.dailySignData.today_get_reward_count == 1 
            && PlayerManager.me.playerVipLevel < _daily_sign_tpl_list.least_vip 
            && _day == proxy.dailySignData.get_times 
            && _daily_sign_tpl_list.least_vip > 0)
        {
            // Same day and bonus, but the player's VIP level is too low; confirming the alert runs
            // _OnShowChargeDiamond.
            GameObject alertGO = Pool.GetUI("GUI_Alert");
            Pool.GetComponent<Alert>(alertGO).SetAlertInfo(OTManager.Get("signin_vip_charge_notice", _daily_sign_tpl_list.least_vip.ToString()), _OnShowChargeDiamond, null);
        }
        //2、显示领取奖品信息
        else
        {
            // Every other day, past or future, opens the info popup; _day travels as the 1-based
            // day in the notification body.
            Facade.Instance.SendNotification(SignInNote.SHOW_SIGNIN_ITEM_INFO, _day);
        }
    }
    
    private void _OnShowChargeDiamond()
    {
        Facade.Instance.SendNotification(ShopNotes.SHOW_DIAMONDSHOP);
    }
}
