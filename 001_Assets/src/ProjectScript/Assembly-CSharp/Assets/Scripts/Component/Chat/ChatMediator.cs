/*
 * Mediator that turns chat notifications into UI changes. It keeps at most one ChatPanel and one
 * PrivateChatPlayerInfoPanel open at a time. Each panel is taken from Pool on its show
 * notification and recycled on the matching hide, and a null field means that panel is closed.
 * Update notifications, most of them raised by ChatProxy after server replies, reach ChatPanel
 * only while it is open. It also opens a fight record panel for shared replays and resets the
 * camera when a replay is exited.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChatMediator : Mediator
{
	public static string NAME = "ChatMediator";

	private ChatPanel _panel;
	private WebChatPanel _webChatPanel;
	private PrivateChatPlayerInfoPanel _chatPlayerInfoPanel;

	public ChatMediator() : base(NAME)
	{

	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	/// <summary>
	/// PureMVC passes only these names to HandleNotification, so a new case below also needs its
	/// name added here.
	/// </summary>
	public override IList<string> ListNotificationInterests()
    {
        List<string> module_1 = new List<string>();
        module_1.Add(ChatNotes.SHOW_CHAT_PANEL);
        module_1.Add(GuildNotes.GOTO_PRIVATE_CHAT);
        module_1.Add(ChatNotes.HIDE_CHAT_PANEL);
        module_1.Add(ChatNotes.UPDATE_NEWS);
        module_1.Add("EXTERNAL_EXIT_DOTA");
        module_1.Add(ChatNotes.START_PRIVATE_CHAT);
		module_1.Add(ChatNotes.SHOW_CHAT_PLAYER_INFO);
		module_1.Add(ChatNotes.HIDE_CHAT_PLAYER_INFO);
		module_1.Add(ChatNotes.HAS_NEW_PRIVATE_CHAT);
		module_1.Add(ChatNotes.UPDATE_PRIVATE_CHAT);
		module_1.Add(ChatNotes.SHOW_FIGHT_REPLAY_PANEL);
		module_1.Add(ChatNotes.UPDATE_NEWS_ONLY);

		return module_1;
    }

    public override void HandleNotification(INotification notification)
    {
		var hp = (this.Facade.RetrieveProxy(HornProxy.NAME)) as HornProxy;

		switch (notification.Name)
        {
            case GuildNotes.GOTO_PRIVATE_CHAT:
            case ChatNotes.SHOW_CHAT_PANEL:
                {
                        // Only the first show creates the panel; a repeat show while it is open is
                        // ignored, along with the close callback in its body.
                        if (_panel == null)
                        {
                            _panel = Pool.GetUI<ChatPanel>("GUI_ChatPanel", true);
                            if (notification.Body != null)
                            {
                                // The body is optional, and a body that is not an Action becomes
                                // null through the as cast.
                                _panel.RegistOnClose(notification.Body as System.Action);
                            }
                        }
                        break;
				}
            case ChatNotes.HIDE_CHAT_PANEL:
                if(_panel != null)
                {
                    Pool.Recycle(_panel.gameObject);
                    // Clearing the field lets the next show fetch a new panel from the pool.
                    _panel = null;
                }
                break;
            case ChatNotes.UPDATE_NEWS:
                if (_panel != null)
                {
                    _panel.UpdateNews();
                }
                break;
            case ChatNotes.UPDATE_NEWS_ONLY:
                break;
            case ChatNotes.SHOW_FIGHT_REPLAY_PANEL:
                {
                    MutualDotaData mutualDotaData = notification.Body as MutualDotaData;

                    // Each replay notification opens another FightRecordPanel that this mediator
                    // keeps no reference to; the body is the MutualDotaData that ChatProxy builds
                    // from the fight-data reply.
                    var childPanel = Pool.GetUI<FightRecordPanel>("GUI_FightRecordPanel");
                    childPanel.UpdateContent(mutualDotaData, false);
                }
                break;
            case "EXTERNAL_EXIT_DOTA":
                {
                    // The body is an object[] whose first element is the fight data, as AgainPanel
                    // sends it; the camera returns to the default view only for replays.
                    var bodys = notification.Body as object[];
                    var md = bodys[0] as MutualDotaData;

                    if (md.type == DotaType.Replay)
                    {
                        CameraControl.instance.Change(CameraData.Type.DEFALUT);
                    }
                }
                break;
            case ChatNotes.START_PRIVATE_CHAT:
				{
					if (_panel != null)
					{
						_panel.StartPrivateChat();
					}
				}
				break;
            case ChatNotes.SHOW_CHAT_PLAYER_INFO:

                if (null == _chatPlayerInfoPanel)
                {
					// Data is attached only when the panel is created, so a second show while it
					// is open drops the new player info.
					_chatPlayerInfoPanel = Pool.GetUI<PrivateChatPlayerInfoPanel>("GUI_PrivateChatPlayerInfoPanel", Scene.Instance.uiLayer2D);
					NetProtocol.GetChatPlayerInfoDown propInfo = notification.Body as NetProtocol.GetChatPlayerInfoDown;
					_chatPlayerInfoPanel.data = propInfo;
				}
				break;

            case ChatNotes.HIDE_CHAT_PLAYER_INFO:
				if (null != _chatPlayerInfoPanel)
				{
					Pool.Recycle(_chatPlayerInfoPanel.gameObject);
					_chatPlayerInfoPanel = null;
				}
				break;
            case ChatNotes.HAS_NEW_PRIVATE_CHAT:
				if(null != _panel)
				{
					// The unboxing cast needs a bool body, which ChatProxy.hasNewPrivateChat
					// sends; when the panel is closed the flag is not shown here but stays on the
					// proxy.
					bool hasNewPrivateChat = (bool)notification.Body;
                    _panel.HasNewPrivateChat(hasNewPrivateChat);
				}
				break;
            case ChatNotes.UPDATE_PRIVATE_CHAT:
				if (null != _panel)
				{
					_panel.UpdatePrivateChat();
				}
				break;
			default:
				break;
        }
    }
}
