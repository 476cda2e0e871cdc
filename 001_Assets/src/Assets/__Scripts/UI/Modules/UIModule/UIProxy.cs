/*
 * Connects socket events to the UI. Both a socket error and a socket close send SHOW_OFFLINE,
 * which UIMediator turns into a reconnect alert. The handlers are added when the proxy is
 * registered and removed when it is removed, so they do not outlive the proxy's registration.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;

using NetProtocol;

//事件处理

public class UIProxy : Proxy
{
    public static string NAME = "UIProxy";

    public bool isAchieve = false;

	public UIProxy() : base(NAME) { }

    public override void OnRegister()
    {
        SocketWacher.instance.socketError += _OnSocketError;
        SocketWacher.instance.socketClosed += _OnSocketClosed;
    }

    void _OnSocketError()
    {
        this.SendNotification(UINotes.SHOW_OFFLINE);
    }

    void _OnSocketClosed()
    {
        this.SendNotification(UINotes.SHOW_OFFLINE);
    }

    public override void OnRemove()
    {
        SocketWacher.instance.socketError -= _OnSocketError;
        SocketWacher.instance.socketClosed -= _OnSocketClosed;
    }
}
