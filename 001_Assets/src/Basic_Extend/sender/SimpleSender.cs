/*
 * Queues outgoing protocol packages, sends them when the socket is connected, and keeps each sent
 * one until a reply with the same code arrives. When the socket is down, Send and ReSend start a
 * socket reconnect; once connected, _instance_socketConnected either logs back in with a reconnect
 * package or just flushes the queue. The reply to that reconnect package, handled in _OnReConnect,
 * refreshes player data and puts every unanswered package back into the queue. _isConnecting and
 * _isReconnecting are shared across these callbacks, and SenderWatcher is told of tracked sends
 * and their replies.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using Basic.Net.Sockets;
using System.Collections.Generic;
using Basic.Interfaces;
using UnityEngine;

public class SimpleSender : IProtocolSender
{
	/// <summary>
	/// Packages waiting to go out; Send and ReSend keep at most one per code.
	/// </summary>
	private List<PackageOut> _pkgOuts = new List<PackageOut>();
    /// <summary>
    /// Sent packages still awaiting a reply; ReSend moves them back into _pkgOuts after a
    /// reconnect.
    /// </summary>
    private List<PackageOut> _sendingPkgs = new List<PackageOut>();
    /// <summary>
    /// Sequence number for tracked packages: the first tracked build gets 1, the next 2, and
    /// ignored codes do not advance it.
    /// </summary>
    private int _sendPkgIndex = 0;
	/// <summary>
	/// Codes built without a sequence number, never held for a reply, and dropped from the queue
	/// while offline.
	/// </summary>
	private HashSet<int> _ignorePackageType = new HashSet<int>(){10006, 66000, 66001, 28005, 37004, 28001, 37005, 10005, 17004, 65001, 27000, 19004, 23001, 14000, 36001, 35001, 36000, 15514, 30040, 27004, 30030, 30045, 13108};
    /// <summary>
    /// Codes ignored only for their first send: _RemoveFirstIgnoreType takes them out of both sets
    /// after that send, so later sends are numbered and tracked.
    /// </summary>
    private HashSet<int> _ignoreFirstTimeType = new HashSet<int>(){19004, 23001, 14000, 36001, 35001, 36000, 15514, 30040, 27004, 30030};
    private bool _isConnecting = false;
    private bool _isReconnecting = false;
	
    public SimpleSender()
    {
        // Every received reply goes to _OnReceive, and the reply to the reconnect code 10001 also
        // goes to _OnReConnect.
        ProtocolManager.instance.RegistReceiveHandler(_OnReceive);
		ProtocolManager.AddListener(10001, _OnReConnect);
		
    }
    public bool existUnsendPkg
    {
        get
        {
            return _pkgOuts.Count > 0;
        }
    }
	/// <summary>
	/// A reconnect reply ends the reconnect state and balances the OnSend made in _ReLogin. Zero in
	/// args[0] means success; any other value shows an alert whose OK quits the application, but
	/// only while touch input was disabled.
	/// </summary>
	private void _OnReConnect(params object[] args)
	{
        SenderWatcher.instance.OnReceive();
		_isReconnecting = false;
		if (((int)args[0]) == 0)
		{
            if (null != PlayerManager.instance.player)
            {
                TaskManager.instance.updateTask.Clear();
                GetDataOnce.Reset();
                // These refresh requests go straight to NetManager, bypassing the queue and reply
                // tracking.
                NetManager.sendFunction(_BuildPackageOut(13117, null));
                NetManager.sendFunction(_BuildPackageOut(13001, null));
                NetManager.sendFunction(_BuildPackageOut(31001, null));
                NetManager.sendFunction(_BuildPackageOut(64016, null));
                NetManager.sendFunction(_BuildPackageOut(64012, null));
                NetManager.sendFunction(_BuildPackageOut(15510, null));
                NetManager.sendFunction(_BuildPackageOut(64001, null));
                NetManager.sendFunction(_BuildPackageOut(12900, new NetProtocol.Get_copy_dataUp() { type = 1 }));//技能副本
                NetManager.sendFunction(_BuildPackageOut(12900, new NetProtocol.Get_copy_dataUp() { type = 2 }));//物品副本
                NetManager.sendFunction(_BuildPackageOut(29000, null));
                NetManager.sendFunction(_BuildPackageOut(29011, null));
            }
			// ReSend runs with _isReconnecting already false, so it requeues the unanswered
			// packages rather than repeating the reconnect.
			SenderWatcher.instance.Clear();
			ReSend();
		}
		else
		{
		    Log.Error("重连失败");
            if (UICamera.disableTouch)
            {
                UICamera.ResetDisableTouch();
                Alert alert = Pool.GetUI<Alert>("GUI_Alert_BtnOK", true);
                alert.content = OTManager.Get("alert_relogin");
                alert.isMaskEnableTouch = false;
                alert.RegisterOnOK(Application.Quit);
            }
		}
	}

    public void Send(int code, object data)
	{
		// A second Send for a code already queued is dropped along with its data, so the first
		// call's payload is the one that goes out.
		if (!_pkgOuts.Exists(delegate(PackageOut it) {return it.code == code;}))
		{
			_pkgOuts.Add(_BuildPackageOut(code, data));
			_SendPackage();
		}
	}
	
	public void ReSend()
	{
		// While a reconnect reply is pending, only the reconnect package is repeated, reopening
		// the socket first if it is down.
		if(_isReconnecting)
		{
			if(SocketManager.instance.socket.Connected)
			{
				_DoReconnect();
			}
			else
			{
				_isConnecting = true;
				SocketWacher.instance.socketConnected += _instance_socketConnected;
				SocketWacher.instance.Reconnect();
			}
		}
		else
		{
			// Unanswered packages go back into the queue unless one with the same code is already
			// there, and the sending list then starts empty.
			for(int i = 0; i < _sendingPkgs.Count; ++i)
			{
				if (!_pkgOuts.Exists(delegate(PackageOut it) {return it.code == _sendingPkgs[i].code;}))
				{
					_pkgOuts.Add(_sendingPkgs[i]);
				}
			}
	        _sendingPkgs = new List<PackageOut>();
			_SendPackage();
		}
	}
	
	private void _SendPackage()
	{
		if(SocketManager.instance.socket.Connected)
		{
			_Send();
		}
		else if(_pkgOuts.Count > 0)
		{
			// Offline, ignored codes are discarded rather than kept for the reconnect; walking
			// backwards keeps RemoveAt from shifting indexes still to be visited.
			for(int i = _pkgOuts.Count - 1; i >= 0; --i)
			{
				if(_ignorePackageType.Contains(_pkgOuts[i].code))
				{
					_pkgOuts.RemoveAt(i);
				}
			}
			// _isConnecting stops a second subscription and reconnect while one is already
			// pending.
			if(_pkgOuts.Count > 0 && !_isConnecting)
			{
				_isConnecting = true;
				SocketWacher.instance.socketConnected += _instance_socketConnected;
				SocketWacher.instance.Reconnect();
			}
		}
	}
	
	// a connection made again (the offline notice's OK) logs in again once it stands, as a lost send's does
	public void Reconnect()
	{
		_isConnecting = true;
		// Removing before adding keeps a subscription that is already pending from being doubled.
		SocketWacher.instance.socketConnected -= _instance_socketConnected;
		SocketWacher.instance.socketConnected += _instance_socketConnected;
		SocketWacher.instance.Reconnect();
	}

	private PackageOut _BuildPackageOut(int code, object data)
	{
		PackageOut pkOut = null;
		// With _sendPkgIndex at 4, a tracked code is built as number 5, while an ignored code
		// leaves the index at 4.
		if(_ignorePackageType.Contains(code))
		{
			pkOut = new PackageOut(code);
		}
		else
		{
			_sendPkgIndex++;
			pkOut = new PackageOut(code, _sendPkgIndex);
		}
		
		if(data != null)
		{
			PackageConverter.ObjectToPackage(data, pkOut);
		}
		return pkOut;
	}
	
	private void _instance_socketConnected ()
	{
		// The handler is one-shot: it unsubscribes itself before acting.
		SocketWacher.instance.socketConnected -= _instance_socketConnected;
		_isConnecting = false;
		if(_isReconnecting)
		{
			_DoReconnect();
		}
		else
		{
			_ReLogin();
		}
	}
	
	private void _ReLogin()
	{
		// Only a player already in the game needs the reconnect package; otherwise ReSend, with
		// _isReconnecting false, just flushes the queue.
		if(PlayerManager.instance.isEnter)
		{
			_DoReconnect();
			_isReconnecting = true;
			SenderWatcher.instance.Clear();
			// The watcher counts the reconnect package as one outstanding send, which _OnReConnect
			// balances with OnReceive.
			SenderWatcher.instance.OnSend();
		}
		else
		{
			ReSend();
		}
	}
	private void _DoReconnect()
	{
		// Sent directly and never queued, so any repeat comes from ReSend or the socket callback;
		// a null bind list is replaced with an empty array.
		NetManager.sendFunction(_BuildPackageOut(10001,
                                                    new NetProtocol.ReconnectUp()
                                                    {
                                                        sn = AccountManager.instance.gameServer.serverNo,
                                                        playerId = PlayerManager.instance.playerId,
                                                        gameId = AccountManager.instance.mainPlatformId,
                                                        loginWay = GameConfig.LOGINWAY,
                                                        accName = AccountManager.instance.mainUserId,
                                                        ticket = AccountManager.instance.gameTick,
                                                        bindAccountInfo = AccountManager.instance.bindAccountInfo == null ? new NetProtocol.BindAccountInfo[0] : AccountManager.instance.bindAccountInfo,
                                                        UserName = SDKHelper.instance.socialUserName,
                                                        FromDevice = AccountManager.instance.devicesInfo
                                                    }));
    }
	private void _Send()
	{
		// Walks from the end so RemoveAt is safe, which sends packages in reverse queue order: a
		// queue of A then B sends B first, then A.
		for(int i = _pkgOuts.Count - 1; i >= 0; --i)
		{
			if(!_ignorePackageType.Contains(_pkgOuts[i].code))
			{
				_sendingPkgs.Add(_pkgOuts[i]);
				SenderWatcher.instance.OnSend();
			}
            // This runs after the tracking check, so a first-time-ignored code goes untracked on
            // this send and is tracked from the next one.
            _RemoveFirstIgnoreType(_pkgOuts[i].code);
			NetManager.sendFunction(_pkgOuts[i]);
			_pkgOuts.RemoveAt(i);
		}
	}
    private void _RemoveFirstIgnoreType(int code)
    {
        if (_ignoreFirstTimeType.Contains(code))
        {
            _ignoreFirstTimeType.Remove(code);
            if (_ignorePackageType.Contains(code))
            {
                _ignorePackageType.Remove(code);
            }
        }
    }
	private void _OnReceive(int code, int pkgIndex)
	{
		// Replies are matched by code only, and only the first matching package is cleared.
		PackageOut pkOut = _sendingPkgs.Find(
           delegate(PackageOut it) { return code==it.code;}  
        );
		if(pkOut != null)
		{
			_sendingPkgs.Remove(pkOut);
			SenderWatcher.instance.OnReceive();
		}
        if (Log.isDebug)
        {
            string str = "have not receive: ";
            for (int i = 0; i < _sendingPkgs.Count; ++i)
            {
                str += _sendingPkgs[i].code + ",";
            }
        }
	}
	
	public void Clear()
	{
		// The sequence number, the flags and the ignore sets are left as they are.
		_pkgOuts.Clear();
		_sendingPkgs.Clear();
	}
}
