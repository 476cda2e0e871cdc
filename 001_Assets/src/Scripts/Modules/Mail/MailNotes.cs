/*
 * Notification names for the mail module. Each value equals its constant's name, and PureMVC
 * routes by these strings.
 */
using UnityEngine;

/// <summary>
/// 邮箱模块管理的注释类，内容为所有在此模块中使用到的用于消息广播的通知类
/// </summary>	
public class MailNotes
{
    public const string SHOW_MAIL_PANEL = "SHOW_MAIL_PANEL";
    public const string HIDE_MAIL_PANEL = "HIDE_MAIL_PANEL";
    public const string UPDATE_MAILS = "UPDATE_MAILS";
    public const string READ_MAIL = "READ_MAIL";
    public const string READ_ALL_MAIL = "READ_ALL_MAIL";
    public const string READ_MAIL_COMPLETE = "READ_MAIL_COMPLETE";
    public const string SHOW_MAIL_DETAILS_PANEL = "SHOW_MAIL_DETAILS_PANEL";
}
