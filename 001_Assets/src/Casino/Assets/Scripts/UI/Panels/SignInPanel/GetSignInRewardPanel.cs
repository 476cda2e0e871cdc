/*
 * Popup that lists what the player gets from today's sign-in. SignMediator creates it and right
 * away calls UpdateGetSignInRewardPanel. That method reads the SignInProxy sign data and places
 * one or two DownRewardItem entries in the PhalanxBox. The choice depends on how many times
 * today's reward was already claimed and on the player's VIP level. Clicking the mask sends
 * HIDE_GET_SIGNIN_REWARD_PANEL, and the mediator then closes the panel.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic.Constants;
using Basic.Protocols;
using LitJson;
using Basic.Managers;

public class GetSignInRewardPanel : Panel
{
    Layout_GetSignInRewardPanel _mLayout;
    Layout_GetSignInRewardPanel _layout
    {
        get
        {
            if (null == _mLayout)
            {
                _mLayout = GetComponent<Layout_GetSignInRewardPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// Fetched from the facade on every access rather than stored.
    /// </summary>
    public SignInProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        }
    }

    /// <summary>
    /// 第一个物品初始位置
    /// </summary>
    public Vector2 m_vec2InitPosition
    {
        get
        {
            return _layout.m_vec2InitPosition;
        }
    }

    /// <summary>
    /// 物品滑动间距
    /// </summary>
    public Vector2 m_vec2Spacing
    {
        get
        {
            return _layout.m_vec2Spacing;
        }
    }

    /// <summary>
    /// 提示文字
    /// </summary>
    public UILabel m_labReminder
    {
        get
        {
            return _layout.m_labReminder;
        }
    }

    /// <summary>
    /// 物品列表
    /// </summary>
    public PhalanxBox m_phalanxBox
    {
        get
        {
            return _layout.m_phalanxBox;
        }
    }


    /// <summary>
    /// Paired with _Dispose, which removes the same handler.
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
        Facade.Instance.SendNotification(SignInNote.HIDE_GET_SIGNIN_REWARD_PANEL);
    }
    public void UpdateGetSignInRewardPanel()
    {
        // get_times is used as a 0-based index. With no claim today, entry i is the day to claim
        // next: get_times 3 reads entry 3, which is day 4.
        int i = proxy.dailySignData.get_times;
        // The reminder stays hidden unless the branch without a reachable VIP bonus turns it on.
        m_labReminder.enabled = false;
        if (proxy.dailySignData.today_get_reward_count == 0)//0次
        {
            //待领取的物品
            GoodsEntity entity = ItemManager.instance.GetGoodsEntity(proxy.daily_sign_reward_tplDown.good_id);
            string goodsIcon = entity.icon;
            string goodsName = entity.goods_name;
            // A least_vip of 0 means the entry has no VIP bonus. The two-item layout therefore
            // needs a nonzero requirement and a player VIP level at or above it.
            if (PlayerManager.me.playerVipLevel >= proxy.dailySignData.daily_sign_tpl_list[i].least_vip && proxy.dailySignData.daily_sign_tpl_list[i].least_vip != 0)//VIP等级达到领取VIP次数奖励
            {
                m_phalanxBox.Reset(2, 1, 2);
                // For the two-item layout the start point moves up 60 units on y.
                Vector2 vec = new Vector2(m_vec2InitPosition.x, m_vec2InitPosition.y + 60);
                m_phalanxBox.ResetPosition(vec, m_vec2Spacing);

                // Both items show half of the template count, using integer division: count 10
                // shows x5 on each, count 7 shows x3.
                string normalCount = goodsName + "x" + (proxy.daily_sign_reward_tplDown.count / 2).ToString();

                string infor = OTManager.Get("signin_vip_double_reward", proxy.dailySignData.daily_sign_tpl_list[i].least_vip.ToString());
                Pool.GetComponent<DownRewardItem>(m_phalanxBox.items[0]).SetItem(goodsIcon, normalCount, string.Empty, entity);
                Pool.GetComponent<DownRewardItem>(m_phalanxBox.items[1]).SetItem(goodsIcon, normalCount, infor, entity);
            }
            else
            {
                string count= proxy.daily_sign_reward_tplDown.count.ToString();
                string goodsInfor = goodsName + "x" + count;
                m_phalanxBox.Reset(1, 1, 1);
                m_phalanxBox.ResetPosition(m_vec2InitPosition, m_vec2Spacing);
                //签到奖品
                Pool.GetComponent<DownRewardItem>(m_phalanxBox.items[0]).SetItem(goodsIcon, goodsInfor, string.Empty, entity);

                // Shown only for entries with least_vip above 0, to tell the player that a VIP
                // bonus exists at that level.
                m_labReminder.enabled = proxy.dailySignData.daily_sign_tpl_list[i].least_vip > 0;
                m_labReminder.text = OTManager.Get("signin_can_vip_double_reward", proxy.dailySignData.daily_sign_tpl_list[i].least_vip.ToString());
                //VIP限制
            }
        }
        else if (proxy.dailySignData.today_get_reward_count == 1)//1次
        {

            // One claim today means get_times already counts today, so today's entry is at index
            // i-1 and its least_vip is quoted in the extra line. Any other claim count leaves the
            // box and reminder as they were set above.
            GoodsEntity entity = ItemManager.instance.GetGoodsEntity(proxy.daily_sign_reward_tplDown.good_id);
            string goodsIcon = entity.icon;
            string name=entity.goods_name;
            string count = proxy.daily_sign_reward_tplDown.count.ToString();
            string goodsInfor = name + "x" + count;
            m_phalanxBox.Reset(1, 1, 1);
            m_phalanxBox.ResetPosition(m_vec2InitPosition, m_vec2Spacing);
            //签到奖品
            Pool.GetComponent<DownRewardItem>(m_phalanxBox.items[0]).SetItem(goodsIcon, goodsInfor, OTManager.Get("signin_vip_double_reward", proxy.dailySignData.daily_sign_tpl_list[i-1].least_vip.ToString()), entity);

        }

    }
}
