/*
 * A popup showing another chat player's icon, name, level and guild name. Assigning data redraws
 * those fields whenever the value is not null. The chat button stores the shown player as the chat
 * proxy's private chat target, then asks to start the private chat and to hide this popup. The
 * close button and the background mask both play a click sound and hide it. Listeners are attached
 * in _Init and detached in _Dispose.
 */
using UnityEngine;
using Holoville.HOTween;
using PureMVC.Patterns;
using NetProtocol;


public class PrivateChatPlayerInfoPanel : Panel
{
	private Layout_PrivateChatPlayerInfoPanel _mLayout;
	private GetChatPlayerInfoDown _data;

	private Layout_PrivateChatPlayerInfoPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_PrivateChatPlayerInfoPanel>();
			}
			return _mLayout;
		}
	}

	public UISprite imgPlayerIcon { get { return _layout.imgPlayerIcon; } }

	public UILabel txtPlayerName { get { return _layout.txtPlayerName; } }

	public UILabel txtLevel { get { return _layout.txtLevel; } }

	public UILabel textGuildName { get { return _layout.textGuildName; } }

	public UIButton btnChat { get { return _layout.btnChat; } }

	public UIButton btnBlacklist { get { return _layout.btnBlacklist; } }

	public UIButton btnClose { get { return _layout.btnClose; } }

	public GetChatPlayerInfoDown data
	{
		get { return _data; }
		set
		{
			if (value != _data)
			{
				_data = value;
			}

			// Redraws even when the same object is assigned again.
			if (_data != null)
			{
				UpdataPanel(_data);
			}
		}
	}
	
	private ChatProxy _proxy { get { return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy; } }

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnChat.gameObject).onClick += _OnClickChat;
		Pool.GetComponent<UIEventListener>(btnBlacklist.gameObject).onClick += _OnClickBlacklist;
		Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick += _OnClickClose;
		// Clicking the mask outside the popup closes it the same way as the close button.
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
	}

	public void UpdataPanel(GetChatPlayerInfoDown playerInfo)
	{
		imgPlayerIcon.spriteName = playerInfo.icon;
		txtPlayerName.text = playerInfo.playerName;
		txtLevel.text = playerInfo.level.ToString();
		textGuildName.text = playerInfo.guildName;
	}

	private void _OnClickBlacklist(GameObject go)
	{

	}

	private void _OnClickChat(GameObject go)
	{
		// The target is set before START_PRIVATE_CHAT is sent, so whatever handles that note can
		// read it from the proxy.
		_proxy.privateChatTarget = _data;
		Log.Debug("------------------ _data.name " + _data.playerName);
		Facade.Instance.SendNotification(ChatNotes.START_PRIVATE_CHAT);
		Facade.Instance.SendNotification(ChatNotes.HIDE_CHAT_PLAYER_INFO);
	}

	private void _OnClickClose(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification(ChatNotes.HIDE_CHAT_PLAYER_INFO);
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnChat.gameObject).onClick -= _OnClickChat;
		Pool.GetComponent<UIEventListener>(btnBlacklist.gameObject).onClick -= _OnClickBlacklist;
		Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick -= _OnClickClose;
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
	}
}
