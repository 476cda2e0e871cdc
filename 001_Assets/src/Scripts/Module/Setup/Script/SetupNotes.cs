/// <summary>
/// Holds the notification names shared by the settings panels, mediator, proxy and module; each
/// value is the same text as its constant's name. Most names come in SHOW/HIDE pairs that
/// SetupMediator handles. BIND_MAIL goes to the command that SetupModule registers,
/// UPDATE_SYSTEM_SETTING refreshes an open system panel, and MailBindedPanel sends BACK_PSD.
/// </summary>
public class SetupNotes
{
    public const string SETUP_SHOW = "SETUP_SHOW";
    public const string SETUP_HIDE = "SETUP_HIDE";
    public const string SHOW_BIND_MAIL = "SHOW_BIND_MAIL";
    public const string HIDE_BIND_MAIL = "HIDE_BIND_MAIL";
    public const string BIND_MAIL = "BIND_MAIL";
    public const string BIND_MAIL_ERROR = "BIND_MAIL_ERROR";
    public const string BACK_PSD = "BACK_PSD";
    public const string SHOW_BIND_MAIL_SUCCESS = "SHOW_BIND_MAIL_SUCCESS";
    public const string HIDE_BIND_MAIL_SUCCESS = "HIDE_BIND_MAIL_SUCCESS";
    public const string SHOW_SYSTEM_SETING = "SHOW_SYSTEM_SETING";
    public const string HIDE_SYSTEM_SETING = "HIDE_SYSTEM_SETING";
    
    //发送界面通知
    public const string UPDATE_SYSTEM_SETTING = "UPDATE_SYSTEM_SETTING";

    //邀请兑换码界面
    public const string SHOW_INVITATION_CODE = "SHOW_INVITATION_CODE";
    public const string HIDE_INVITATION_CODE = "HIDE_INVITATION_CODE";

    //兑换码界面
    public const string SHOW_EXCHANGE_CODE = "SHOW_EXCHANGE_CODE";
    public const string HIDE_EXCHANGE_CODE = "HIDE_EXCHANGE_CODE";

    //语言选择界面
    public const string SHOW_LANGUAGE_SETTING = "SHOW_LANGUAGE_SETTING";
    public const string HIDE_LANGUAGE_SETTING = "HIDE_LANGUAGE_SETTING";
}
