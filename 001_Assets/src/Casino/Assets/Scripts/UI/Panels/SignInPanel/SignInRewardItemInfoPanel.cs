/*
 * Popup with details of one calendar day's reward. SignMediator creates it on
 * SHOW_SIGNIN_ITEM_INFO and calls UpdateSignInRewardItemInfoPanel with the day of the clicked
 * cell. Clicking the mask sends HIDE_SIGNIN_ITEM_INFO, and the mediator then closes the panel.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic.Constants;
using Basic.Protocols;
using LitJson;
using Basic.Managers;

public class SignInRewardItemInfoPanel : Panel
{
    Layout_SignInRewardItemInfoPanel _mLayout;
    Layout_SignInRewardItemInfoPanel _layout
    {
        get
        {
            if (null == _mLayout)
            {
                _mLayout = GetComponent<Layout_SignInRewardItemInfoPanel>();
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
    /// 奖品第几次信息
    /// </summary>
    public UILabel txtTimeCount
    {
        get
        {
            return _layout.txtTimeCount;
        }
    }

    /// <summary>
    /// 奖品描述
    /// </summary>
    public UILabel txtDesdescribe
    {
        get
        {
            return _layout.txtDesdescribe;
        }
    }

    /// <summary>
    /// 奖品名字
    /// </summary>
    public UILabel txtItemName
    {
        get
        {
            return _layout.txtItemName;
        }
    }

    /// <summary>
    /// 奖品图像
    /// </summary>
    public UISprite pngItem
    {
        get
        {
            return _layout.pngItem;
        }
    }
    public UISprite pngItemGrade
    {
        get
        {
            return _layout.pngItemGrade;
        }
    }

    public UISprite imgPart
    {
        get
        {
            return _layout.imgPart;
        }
    }

    /// <summary>
    /// The handler added here is removed in _Dispose.
    /// </summary>
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }

    void _OnClickMask(GameObject go)
    {
        Facade.Instance.SendNotification(SignInNote.HIDE_SIGNIN_ITEM_INFO);
    }

    /// <summary>
    /// 更新点击项目信息内容
    /// </summary>
    /// <param name="day"></param>
    public void UpdateSignInRewardItemInfoPanel(int day)
    {
        // day is 1-based: it appears unchanged in the label text.
        txtTimeCount.text = OTManager.Get("gui_SIRIIP_label", day.ToString());

        // The template is read at day - 1, so day 4 reads entry 3.
        GoodsEntity entity = ItemManager.instance.GetGoodsEntity(proxy.dailySignData.daily_sign_tpl_list[day - 1].good_id);

        txtDesdescribe.text = entity.desc1;
        txtItemName.text = entity.goods_name;
        // Calls SetItemSprite with four arguments, where DownRewardItem passes an extra false.
        UIUtil.SetItemSprite(pngItem, pngItemGrade, imgPart, entity);
    }
}
