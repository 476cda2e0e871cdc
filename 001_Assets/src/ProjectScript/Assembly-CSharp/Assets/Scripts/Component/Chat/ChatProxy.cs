/*
 * Holds chat state and links the network to PureMVC. Its public methods send numbered protocol
 * requests. Replies arrive at the handlers registered in OnRegister, which store results or raise
 * notifications for ChatMediator. ShareReward and the 28003 reply form one round trip that ends in
 * SHOW_FIGHT_REPLAY_PANEL carrying the built replay data. Every listener added in OnRegister is
 * removed with the same id and handler in OnRemove, so the two lists must change together.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.EventSystems;
using Basic.Managers;
using System;
using Basic.Common;
using Basic.Net;
using Basic.Net.Protocol;

public class ChatProxy : Proxy
{
    public static string NAME = "ChatProxy";
    

    /// <summary>
    /// This is the channel until GetChatData or the chatType setter changes it, and SendNews sends
    /// it narrowed to a byte.
    /// </summary>
    private int _chatType = 2;

    public NetProtocol.Get_msgDown playerData;
    public MutualDotaData dotaData;

    public int iLastSpeakTime;

	public NetProtocol.GetChatPlayerInfoDown privateChatTarget
	{
		get
		{
			return _privateChatTarget;
		}
		set
		{
			_privateChatTarget = value;
		}
	}

	public bool hasNewPrivateChat
	{
		get
		{
			return _hasNewPrivateChat;
		}
		set
		{
			// Notifies only on a real change: going from false to true sends both notifications
			// once, and setting true again sends nothing.
			if(_hasNewPrivateChat != value)
			{
				_hasNewPrivateChat = value;
				SendNotification(ChatNotes.HAS_NEW_PRIVATE_CHAT, _hasNewPrivateChat);
				// This second notification uses a literal name that is not listed in ChatNotes.
				SendNotification("SHOW_NEW_PRIVATE_CHAT_NOTIFICATION", _hasNewPrivateChat);
			}
		}
	}
	private NetProtocol.GetChatPlayerInfoDown _privateChatTarget = null;
	private bool _hasNewPrivateChat = false;

    public int chatType {
        get
        {
            return _chatType;
        }
        set
        {
            _chatType = value;
        }
    }

    private bool _isWebChatMax = false;
    public bool isWebChatMax
    {
        get
        {
            return _isWebChatMax;
        }
        set
        {
            _isWebChatMax = value;
        }
    }

    public ChatProxy() : base(NAME)
    {
        
    }

    public override void OnRegister()
    {
        EventManager.AddListener<System.Action>(ChatManager.instance, "GET_MSG", _OnNewsUpdates);
        ProtocolManager.AddListener<PtAction<NetProtocol.Send_msg_down>>(28001, _OnSendMsgUpdate);
        ProtocolManager.AddListener<PtAction<NetProtocol.Request_fight_dataDown>>(28003, _OnRequestFightDataComplete);
		ProtocolManager.AddListener<PtAction<NetProtocol.GetChatPlayerInfoDown>>(13109, _OnGetChatPlayerInfoComplete);
		ProtocolManager.AddListener<PtAction<NetProtocol.HaveNewPrivateChatDown>>(28006, _OnRequestHasNewPrivateChat);
    }

	private void _OnRequestHasNewPrivateChat(int errCode, NetProtocol.HaveNewPrivateChatDown down = null)
	{
		// A nonzero haveNewPrivateChat raises the flag; this handler never lowers it.
		if(errCode == 0 && down.haveNewPrivateChat != 0)
		{
			hasNewPrivateChat = true;
		}
	}

	private void _OnGetChatPlayerInfoComplete(int errCode, NetProtocol.GetChatPlayerInfoDown down = null)
	{
        if (errCode == 0)
		{
			SendNotification(ChatNotes.SHOW_CHAT_PLAYER_INFO, down);
		}
	}

    private void _OnSendMsgUpdate(int errCode, NetProtocol.Send_msg_down down = null)
    {
        if (errCode == 0)
        {
            // After a successful send, copies the server's chatTimes into ChatManager.
            ChatManager.instance.ChatTimes = down.chatTimes;
        }
    }

    private void _OnRequestFightDataComplete(int errCode, NetProtocol.Request_fight_dataDown down = null)
    {
        // Unlike the other reply handlers, this one also checks for a null reply before using it.
        if (errCode == 0 && down != null)
        {
            dotaData = DotaProxy.BuildReplayMutualDotaData(down.fight_data, false);
            SendNotification(ChatNotes.SHOW_FIGHT_REPLAY_PANEL, dotaData);
        }
    }

    private void _OnNewsUpdates()
    {
        // Relays ChatManager's GET_MSG event; ChatMediator refreshes the panel only if it is open.
        SendNotification(ChatNotes.UPDATE_NEWS);
    }

    public void GetChatData(byte chatType)
    {
        // Stored before sending, so later SendNews calls reuse the same channel.
        _chatType = chatType;
        ProtocolManager.instance.SendMessage(28002, new NetProtocol.Get_msgUp() { type = chatType });
    }

    public void SendNews(int subtype, string content, long targerID = 0)
    {
        // Type and subtype are cast to byte, so a subtype of 257 arrives as 1; name is empty and
        // playerList is an empty array.
        ProtocolManager.instance.SendMessage(28001, new NetProtocol.Send_msg_updateUp() { type = (byte)chatType, subtype = (byte)subtype, targetPlayerId = targerID, content = content, name = string.Empty, playerList = new long[0] });
    }

    //分享奖励
    public void ShareReward(NetProtocol.Get_msgDown data)
    {
        // Kept on the proxy while the fight data is requested; the reply handler uses only the
        // returned fight_data.
        playerData = data;
        ProtocolManager.instance.SendMessage(28003, new NetProtocol.Request_fight_dataUp() { fight_data_id = data.fightId });
    }

    public override void OnRemove()
    {
        EventManager.RemoveListener<System.Action>(ChatManager.instance, "GET_MSG", _OnNewsUpdates);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Send_msg_down>>(28001, _OnSendMsgUpdate);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Request_fight_dataDown>>(28003, _OnRequestFightDataComplete);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.GetChatPlayerInfoDown>>(13109, _OnGetChatPlayerInfoComplete);
		ProtocolManager.RemoveListener<PtAction<NetProtocol.HaveNewPrivateChatDown>>(28006, _OnRequestHasNewPrivateChat);
    }

    public void GetChatPlayerInfo(long playerId)
    {
		ProtocolManager.instance.SendMessage(13109, new NetProtocol.GetChatPlayerInfoUp(){ playerId = playerId });
    }
}
