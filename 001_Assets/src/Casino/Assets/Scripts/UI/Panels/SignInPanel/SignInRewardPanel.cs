/*
 * Popup with the sign-in reward rules text; clicking its mask sends HIDE_SIGNINREWARD_PANEL, and
 * SignMediator then closes it.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic.Constants;
using Basic.Protocols;
using LitJson;
using Basic.Managers;

public class SignInRewardPanel : Panel
{
    Layout_SignInRewardPanel _mLayout;
    Layout_SignInRewardPanel _layout
    {
        get
        {
            if (null == _mLayout)
            {
                _mLayout = GetComponent<Layout_SignInRewardPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// 每日签到活动表签到奖励提示信息
    /// </summary>
    public UILabel txtSignInReward
    {
        get
        {
            return _layout.txtSignInReward;
        }
    }

    protected override void _Init()
    {
        txtSignInReward.text = OTManager.Get("signin_reward");
        UISprite sp = Mask.GetComponent<UISprite>();
        // An alpha of 1/255 makes the mask almost invisible while it stays in place to take
        // clicks.
        sp.color = new Color(1f, 1f, 1f, 1 / 255f);
    }

    protected override void _Dispose()
    {
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= OnClickMask;
        }
    }

    /// <summary>
    /// The mask handler is attached when the panel opens and detached in _Dispose, in both places
    /// only when Mask is not null.
    /// </summary>
    protected override void _Opened()
    {
        base._Opened();

        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick += OnClickMask;
        }
    }

    private void OnClickMask(GameObject go)
    {
        Facade.Instance.SendNotification(SignInNote.HIDE_SIGNINREWARD_PANEL);
    }
}
