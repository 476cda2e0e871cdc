/*
 * Owns every settings-module popup. It subscribes to the SetupNotes show and hide names, takes
 * each panel from the UI pool on show, and recycles it and clears its field on hide. Each panel
 * field also serves as the open flag, and most show cases skip creation while it is set, so
 * repeated shows don't stack copies. Both code panels use the same prefab and differ only by the
 * code type given to Init. It also turns bind-mail errors into hints and passes
 * UPDATE_SYSTEM_SETTING to an open system panel.
 */
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SetupMediator:Mediator
{
	/// <summary>
	/// SetupModule uses this key to remove the mediator on dispose.
	/// </summary>
	public static string NAME = "SetupMediator";

	private SetupPanel _setupPanel;
    /// <summary>
    /// 绑定邮箱
    /// </summary>
    private BindMailPanel _bindMailPanel;
    /// <summary>
    /// 已经绑定的邮箱
    /// </summary>
    private MailBindedPanel _mailBindedPanel;
    /// <summary>
    /// 绑定邮箱成功
    /// </summary>
    private BindMailSuccessPanel _bindMailSuccessPanel;
    /// <summary>
    /// 找回密码
    /// </summary>
    private PsdSendPanel _psdSendPanel;
    /// <summary>
    /// 设置面板
    /// </summary>
    private SystemSetingPanel m_SystemSetingPanel;

    /// <summary>
    /// 邀请码面板
    /// </summary>
    private ExchangCodePanel m_ExchangeCodePanel;

    /// <summary>
    /// 兑换码面板
    /// </summary>
    private ExchangCodePanel m_RewardCodePanel;

    /// <summary>
    /// 语言选择面板
    /// </summary>
    private SystemLanguageSetting _systemLanguageSetting;

	public SetupMediator():base(NAME)
	{
    }

    /// <summary>
    /// HandleNotification only receives names listed here, so a new case below must also be added
    /// to this list.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        IList<string> arrNotification = new List<string>();
        arrNotification.Add(SetupNotes.SETUP_SHOW);
        arrNotification.Add(SetupNotes.SETUP_HIDE);
        arrNotification.Add(SetupNotes.SHOW_BIND_MAIL);
        arrNotification.Add(SetupNotes.HIDE_BIND_MAIL);
        arrNotification.Add(SetupNotes.BIND_MAIL_ERROR);
        arrNotification.Add(SetupNotes.SHOW_BIND_MAIL_SUCCESS);
        arrNotification.Add(SetupNotes.HIDE_BIND_MAIL_SUCCESS);
        arrNotification.Add(SetupNotes.SHOW_SYSTEM_SETING);
        arrNotification.Add(SetupNotes.HIDE_SYSTEM_SETING);

        arrNotification.Add(SetupNotes.SHOW_INVITATION_CODE);
        arrNotification.Add(SetupNotes.HIDE_INVITATION_CODE);
        arrNotification.Add(SetupNotes.SHOW_EXCHANGE_CODE);
        arrNotification.Add(SetupNotes.HIDE_EXCHANGE_CODE);
        arrNotification.Add(SetupNotes.SHOW_LANGUAGE_SETTING);
        arrNotification.Add(SetupNotes.HIDE_LANGUAGE_SETTING);

        arrNotification.Add(SetupNotes.UPDATE_SYSTEM_SETTING);
        return arrNotification;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case SetupNotes.SETUP_SHOW:
                // This case opens the panel with no open check, and the field keeps only the
                // latest instance for SETUP_HIDE to recycle.
                var panelSet = Pool.GetUI("GUI_SetupPanel");
	            _setupPanel = panelSet.GetComponent<SetupPanel>();
                break;
            case SetupNotes.SETUP_HIDE:
                // SetupPanel sends this just before SHOW_BIND_MAIL, so the main panel closes
                // before the mail panel opens.
                Pool.Recycle(_setupPanel.gameObject);
                _setupPanel = null;
                break;
            case SetupNotes.SHOW_BIND_MAIL:

                Log.Debug(AccountManager.instance.account.mail);
                // A null or empty account mail opens the bind form. Any other value opens the
                // panel that shows the address already bound.
                if (string.IsNullOrEmpty(AccountManager.instance.account.mail))
                {
                    var go = Pool.GetUI("GUI_BindMail");
                    _bindMailPanel = go.GetComponent<BindMailPanel>();
                }
                else
                {
                    var _go = Pool.GetUI("GUI_MailBindedPanel");
                    _mailBindedPanel = _go.GetComponent<MailBindedPanel>();
                }
                break;
            case SetupNotes.BIND_MAIL_ERROR:
                Hint.Show(OTManager.Get("please_input_correct_mail"));
                break;
            case SetupNotes.HIDE_BIND_MAIL:
                // Only one of the two panels is opened per SHOW_BIND_MAIL, so both fields are
                // checked and whichever is set is closed.
                if (_bindMailPanel != null)
                {
                    Pool.Recycle(_bindMailPanel.gameObject);
                    _bindMailPanel = null;
                }
                if (_mailBindedPanel != null)
                {
                    Pool.Recycle(_mailBindedPanel.gameObject);
                    _mailBindedPanel = null;
                }
                break;
            case SetupNotes.SHOW_BIND_MAIL_SUCCESS:
                var _goSuccess = Pool.GetUI("GUI_BindMailSuccess");
                _bindMailSuccessPanel = _goSuccess.GetComponent<BindMailSuccessPanel>();
                // The body is the string array built by SetupProxy._OnBindMailComplete, in the
                // order mail, userId, psd. This matches SetContent(mail, account, psd).
                var body = notification.Body as string[];
                _bindMailSuccessPanel.SetContent(body[0], body[1], body[2]);
                break;
            case SetupNotes.HIDE_BIND_MAIL_SUCCESS:
                Pool.Recycle(_bindMailSuccessPanel.gameObject);
                _bindMailSuccessPanel = null;
                break;
            case SetupNotes.SHOW_SYSTEM_SETING:
                // While the panel is open, a repeated show does nothing.
                if (m_SystemSetingPanel == null)
                {
                    var go = Pool.GetUI("GUI_SystemSetingPanel");
                    m_SystemSetingPanel = go.GetComponent<SystemSetingPanel>();
                }
                break;
            case SetupNotes.HIDE_SYSTEM_SETING:
                if (m_SystemSetingPanel != null)
                {
                    Pool.Recycle(m_SystemSetingPanel.gameObject);
                    m_SystemSetingPanel = null;
                }
                break;
            //邀请码
            case SetupNotes.SHOW_INVITATION_CODE:
                if(m_ExchangeCodePanel == null)
                {
                    // This uses the same prefab as the reward-code panel. The Invitation type
                    // makes Enter send message 25000 and makes Close send HIDE_INVITATION_CODE.
                    m_ExchangeCodePanel = Pool.GetUI<ExchangCodePanel>("GUI_ExchangeCodeInputPanel");
                    m_ExchangeCodePanel.Init(OTManager.Get("setup_invitation_title"), OTManager.Get("setup_invitation_default_value"), Global.CodeType.Invitation);
                }
                break;
            case SetupNotes.HIDE_INVITATION_CODE:
                if(m_ExchangeCodePanel != null)
                {
                    Pool.Recycle(m_ExchangeCodePanel.gameObject);
                    // Clearing the field lets the next SHOW_INVITATION_CODE open a new panel.
                    m_ExchangeCodePanel = null;
                }
                break;
            case SetupNotes.SHOW_EXCHANGE_CODE:
                if(m_RewardCodePanel == null)
                {
                    m_RewardCodePanel = Pool.GetUI<ExchangCodePanel>("GUI_ExchangeCodeInputPanel");
                    // The Exchange type makes Enter send message 13106 and makes Close send
                    // HIDE_EXCHANGE_CODE.
                    m_RewardCodePanel.Init(OTManager.Get("setup_exchange_title"), OTManager.Get("setup_exchange_default_value"), Global.CodeType.Exchange);
                }
                break;
            case SetupNotes.HIDE_EXCHANGE_CODE:
                if(m_RewardCodePanel != null)
                {
                    Pool.Recycle(m_RewardCodePanel.gameObject);
                    m_RewardCodePanel = null;
                }
                break;
            //语言选择
            case SetupNotes.SHOW_LANGUAGE_SETTING:
                if(_systemLanguageSetting == null)
                {
                    _systemLanguageSetting = Pool.GetUI<SystemLanguageSetting>("GUI_SystemLanguageSetting", true);
                }
                break;
            case SetupNotes.HIDE_LANGUAGE_SETTING:
                if(_systemLanguageSetting != null)
                {
                    Pool.Recycle(_systemLanguageSetting.gameObject);
                    _systemLanguageSetting = null;
                }
                break;
            //通知刷新系统设置
            case SetupNotes.UPDATE_SYSTEM_SETTING:
                // The refresh happens only if the system panel is open; otherwise the notification
                // is ignored.
                if(m_SystemSetingPanel != null)
                {
                    m_SystemSetingPanel.UpdateInformation();
                }
                break;
            default:
                break;
        }
    }
}
