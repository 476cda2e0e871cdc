/*
 * Main sign-in calendar. On _Inited it writes the claim count and month from SignInProxy. It then
 * builds a grid of SignInRewardItem cells through AsynPhalanx, one cell per daily template entry.
 * SignMediator calls UpdateSignInPanel and UpdateSignTimeCountText again on UPDATE_SIGNIN_PANEL.
 * The close button and the mask send HIDE_SIGNIN_PANEL, and the reward-info button sends
 * SHOW_SIGNINREWARD_PANEL, so opening and closing are left to the mediator.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using Basic.Proto;
using JsonFx.Json;

public class SignInPanel : Panel
{
    /// <summary>
    /// Cells per row in the calendar grid.
    /// </summary>
    private const int MAXCULUMN = 5;

    Layout_SignInPanel _mLayout;
    Layout_SignInPanel _layout
    {
        get
        {
            if (null == _mLayout)
            {
                _mLayout = GetComponent<Layout_SignInPanel>();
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
    /// 堆叠管理
    /// </summary>
    public AsynPhalanx phalanx
    {
        get
        {
            return _layout.phalanx;
        }
    }

    /// <summary>
    /// 签到次数标签
    /// </summary>
    public UILabel txtSignTimeCount
    {
        get
        {
            return _layout.txtSignTimeCount;
        }
    }

    /// <summary>
    /// 当前月份
    /// </summary>
    public UILabel txtCurrentMounth
    {
        get
        {
            return _layout.txtCurrentMounth;
        }
    }

    /// <summary>
    /// 奖励信息按钮
    /// </summary>
    public UIButton btnSignRewardInfo
    {
        get
        {
            return _layout.btnSignRewardInfo;
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnSignRewardInfo).onClick += _OnClickSignRewardInfo;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickCloseBtn;
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }

    void _OnMaskClick(GameObject go)
    {
        Facade.Instance.SendNotification(SignInNote.HIDE_SIGNIN_PANEL);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnSignRewardInfo).onClick -= _OnClickSignRewardInfo;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickCloseBtn;
    }

    /// <summary>
    /// Runs once the panel is set up, filling both labels and building the grid from the proxy's
    /// current data.
    /// </summary>
    protected override void _Inited()
    {

        txtSignTimeCount.text = OTManager.Get("gui_SIP_label", proxy.dailySignData.get_times.ToString());
        txtCurrentMounth.text = proxy.dailySignData.month.ToString();
        UpdateSignInPanel();
    }

    void _OnClickCloseBtn(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(SignInNote.HIDE_SIGNIN_PANEL);
    }

    void _OnClickSignRewardInfo(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(SignInNote.SHOW_SIGNINREWARD_PANEL);
    }

    /// <summary>
    /// The row count is the entry count divided by MAXCULUMN, rounded up. The second argument is
    /// MAXCULUMN only when at least one full row exists: 28 entries give 6 and 5, and 3 entries
    /// give 1 and 0.
    /// </summary>
    public void UpdateSignInPanel() 
    {
        int listCount = proxy.dailySignData.daily_sign_tpl_list.Length;
        int otherCont = (listCount >= MAXCULUMN) ?  MAXCULUMN : 0;
        phalanx.Build<SignInRewardItem, NetProtocol.Daily_sign_tpl_list>(Mathf.CeilToInt((float)listCount / MAXCULUMN), otherCont, proxy.dailySignData.daily_sign_tpl_list);
    }

    /// <summary>
    /// The same text as in _Inited, applied again on each UPDATE_SIGNIN_PANEL.
    /// </summary>
    public void UpdateSignTimeCountText()
    {
        txtSignTimeCount.text = OTManager.Get("gui_SIP_label", proxy.dailySignData.get_times.ToString());

    }
}
