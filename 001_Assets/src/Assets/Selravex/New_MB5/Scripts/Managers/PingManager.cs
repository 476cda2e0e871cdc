/*
 * Watches the connection and keeps it alive. Init hooks logout, ping-reply and server-tip
 * messages, packet send and receive events, a client-log push command and the log error handler,
 * then adds the object to the engine tick list. Update runs a check for each CHECK_INTERVAL
 * seconds of frame time: it closes a stalled socket or sends a periodic ping while online. Ping
 * replies set TimeManager's system time, and logged errors are trimmed, checked against recent
 * ones and pushed to the server.
 */
using System;
using System.Collections.Generic;
using Basic.Game;
using Basic.Interfaces;
using Basic.Managers;
using Basic.Net.Protocol;
using Basic.Tools;
using Basic.UI;
using NetProtocol;
using UnityEngine;
using Protocol = Basic.Net.Protocol;

public class PingManager : ITickObject
{
	/// <summary>
	/// Same singleton guard: the static initializer creates the only allowed instance.
	/// </summary>
	public PingManager()
	{
		if (_instance != null)
		{
			throw new UnityException("Error: Please use instance to get TimeManager.");
		}

	}
	public const int UPDATE_TPL_REASON = 1000014;
	public const int SERVER_TIMEOUT = 1000015; //服务器超时
	/// <summary>
	/// Update adds this nominal frame time on every call instead of a measured delta, so check
	/// timing follows the frame count.
	/// </summary>
	public static float ONE_FRAME_TIME = 1f / GameConfig.FRAME_RATE;
	public const int PING_INTERVAL = 50;
	public const int SOCKET_TIME_OUT = 8;
	public const int CHECK_INTERVAL = 2;
	/// <summary>
	/// Refreshed by both _OnSend and _OnReceive, so it marks the last packet traffic in either
	/// direction.
	/// </summary>
	private float _lastPkgSendTime = 0;

	private static PingManager _instance = new PingManager();
	public static int CACHELOGCOUNT = 5;
	public static int MAXCHARCOUNTEACHLOG = 2500;
	List<string> _pushLogs = new List<string>();

	public static PingManager instance
	{
		get
		{
			return _instance;
		}
	}


	public void Init()
	{
		ProtocolManager.AddListener<PtAction<LogOutData>>((int)ProtocolConfig.Code.OFF_LINE_COMMAND, _OnLogout);
		ProtocolManager.AddListener<PtAction<PingResult>>((int)ProtocolConfig.Code.PING, _OnPingComplete);
		ProtocolManager.AddListener<PtAction<ShowServerTipsDown>>((int)ProtocolConfig.Code.SHOW_SERVER_TIPS, _OnRecvTips);
		ProtocolManager.instance.RegistSendHandler(_OnSend);
		ProtocolManager.instance.RegistReceiveHandler(_OnReceive);
		ProtocolManager.instance.AddCommand(new PushLogCmd((int)ProtocolConfig.Code.PUSH_CLIENT_LOG));
		Log.InitErrorHandler(_OnLogError);
		Engine.AddTickObject(this);
	}

	private void _OnRecvTips(int errCode, ShowServerTipsDown down = null)
	{
		Hint.Show(down.tips);
	}

	private void _OnSend(int code)
	{
		_lastPkgSendTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// The two listed reasons close the socket with no message. Any other reason opens an OK alert
	/// whose text key ends with the reason code, so reason 3 uses "hint_kick_off3"; touches on its
	/// mask are disabled and OK quits the application.
	/// </summary>
	private void _OnLogout(int errCode, LogOutData down = null)
	{
		if (errCode == (int)Protocol.GlobalError.NONE)
		{
			if (down.reason == UPDATE_TPL_REASON)
			{
				SocketManager.instance.Close();
				return;
			}

			if (down.reason == SERVER_TIMEOUT)
			{
				SocketManager.instance.Close();
				return;
			}

			var alert = Pool.GetUI<Alert>("GUI_Alert_BtnOK", true);
			alert.content = OTManager.Get(string.Format("hint_kick_off{0}", down.reason));
			alert.isMaskEnableTouch = false;
			alert.RegisterOnOK(Application.Quit);
		}
	}

	private void _OnPingComplete(int errCode, PingResult down = null)
	{
		if (errCode == (int)Protocol.GlobalError.NONE)
		{
			TimeManager.instance.SetSystemTime(down.unixtime);
		}
	}

	private void _OnReceive(int code, int pkgIndex)
	{
		_lastPkgSendTime = Time.realtimeSinceStartup;
	}

	private float _tickTime = 0;
	private int _timeOut = 0;

	/// <summary>
	/// With CHECK_INTERVAL 2, each check adds 2 to _timeOut, so a ping goes out on every 25th
	/// check, about every 50 seconds. The stall test is checked first and takes priority. A
	/// disconnected socket resets the ping countdown.
	/// </summary>
	public void Update()
	{
		_tickTime += ONE_FRAME_TIME;
		if (_tickTime < CHECK_INTERVAL)
		{
			return;
		}
		_tickTime = 0;
		if (SocketManager.instance.socket.Connected)
		{
			_timeOut += CHECK_INTERVAL;
			if (SenderWatcher.instance.sendCount > 0 && Time.realtimeSinceStartup > _lastPkgSendTime + SOCKET_TIME_OUT)
			{
				// The timestamp is reset so that the next check does not close the socket again
				// straight away.
				_lastPkgSendTime = Time.realtimeSinceStartup;
				SocketManager.instance.Close();
			}
			else if (_timeOut >= PING_INTERVAL && AccountManager.instance.isOnline)
			{
				ProtocolManager.instance.SendMessage((int)ProtocolConfig.Code.PING, null);
				_timeOut = 0;
			}
		}
		else
		{
			_timeOut = 0;
		}
	}

	/// <summary>
	/// The log is trimmed before the duplicate test, so logs that differ only past 2500 characters
	/// count as equal. Only logs not among the last five kept are sent; a sixth distinct log evicts
	/// the oldest, which can then be sent again later.
	/// </summary>
	private void _OnLogError(string log)
	{
		if (!Log.isDebug)
		{
			Debug.Log(log);
		}
		if (log.Length > MAXCHARCOUNTEACHLOG)
		{
			log = log.Substring(0, MAXCHARCOUNTEACHLOG);
		}
		if (!_pushLogs.Contains(log))
		{
			_pushLogs.Add(log);

			if (_pushLogs.Count > CACHELOGCOUNT)
			{
				_pushLogs.RemoveAt(0);
			}

			ProtocolManager.Send((int)ProtocolConfig.Code.PUSH_CLIENT_LOG,
				new PushLogUp()
				{
					log = log
				});
		}
	}

	/// <summary>
	/// Describes the PUSH_CLIENT_LOG command to ProtocolManager with a null result type.
	/// </summary>
	public class PushLogCmd : Command
	{

		public PushLogCmd(int code, string desc = "push client-log to server")
		{
			_code = code;
			_resultType = null;
			_desc = desc;
		}
	}

	/// <summary>
	/// Request body for a pushed client log, carrying the trimmed text.
	/// </summary>
	public class PushLogUp
	{
		public string log;
	}
}
