/*
 * Runs the social panel's three tabs (Facebook friends, guild and messages) and fills a PhalanxBox
 * of SocialFriendsItem rows from data held by SocialProxy. A tab click clears the list, stores the
 * chosen tab in the proxy's socialFriendPanelType, highlights that tab and starts a data fetch.
 * Each Update*List method first checks that stored tab and returns at once if another tab is
 * active, so a list for one tab never fills rows while another tab is showing. Rows are reached by
 * index in _container.items after a Reset to the needed count.
 */
using Basic.Managers;
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class SocialFriendsPanel : MonoBehaviour
{
	private UIButton _btnFriends;

	private UIButton _btnMessage;

	private PhalanxBox _container;

	private UIButton _btnAddFriend;

	private UIButton _btnGuild;

	private bool _hintFlag;

	private UIScrollView _scrollView;

	private string _txtReceive = string.Empty;

	private string _txtRefuse = string.Empty;

	private string _txtSend = string.Empty;

	private string _txtRequest = string.Empty;

	private string _txtReceiveAndSend = string.Empty;

	private SocialProxy _proxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(SocialProxy.NAME) as SocialProxy;
		}
	}

	private void Awake()
	{
		if (null == _btnFriends)
		{
			_btnFriends = UIUtil.GetChildByName<UIButton>(base.gameObject, "btnFriendsList");
		}
		if (null == _btnMessage)
		{
			_btnMessage = UIUtil.GetChildByName<UIButton>(base.gameObject, "btnMessage");
		}
		if (null == _scrollView)
		{
			_scrollView = UIUtil.GetChildByName<UIScrollView>(base.gameObject, "FriendsList");
		}
		if (null == _container)
		{
			_container = UIUtil.GetChildByName<PhalanxBox>(base.gameObject, "FriendContainer");
		}
		if (null == _btnAddFriend)
		{
			_btnAddFriend = UIUtil.GetChildByName<UIButton>(base.gameObject, "btnAddFriend");
		}
		if (null == _btnGuild)
		{
			_btnGuild = UIUtil.GetChildByName<UIButton>(base.gameObject, "btnGuild");
		}
		// The add-friend button starts hidden; UpdateFriendsList shows it only when the friend
		// list is empty.
		_btnAddFriend.gameObject.SetActive(false);
		_txtReceive = OTManager.Get("social_receive");
		_txtRefuse = OTManager.Get("social_refuse");
		_txtSend = OTManager.Get("social_send");
		_txtRequest = OTManager.Get("social_request");
		_txtReceiveAndSend = OTManager.Get("social_receive_and_send");
	}

	private void OnEnable()
	{
		Pool.GetComponent<UIEventListener>(_btnFriends).onClick += _OnClickBtnFriends;
		Pool.GetComponent<UIEventListener>(_btnMessage).onClick += _OnClickBtnMessage;
		Pool.GetComponent<UIEventListener>(_btnAddFriend).onClick += _OnClickAddFriend;
		Pool.GetComponent<UIEventListener>(_btnGuild).onClick += _OnClickGuild;
	}

	private void OnDisable()
	{
		Pool.GetComponent<UIEventListener>(_btnFriends).onClick -= _OnClickBtnFriends;
		Pool.GetComponent<UIEventListener>(_btnMessage).onClick -= _OnClickBtnMessage;
		Pool.GetComponent<UIEventListener>(_btnAddFriend).onClick -= _OnClickAddFriend;
		Pool.GetComponent<UIEventListener>(_btnGuild).onClick -= _OnClickGuild;
	}

	private void _OnClickAddFriend(GameObject go)
	{
		Facade.Instance.SendNotification("SHOW_INVITE_PANEL");
	}

	/// <summary>
	/// Sets only the colours, with the friends tab highlighted; it does not change which tab
	/// buttons are enabled.
	/// </summary>
	public void InitColor()
	{
		UIUtil.SetButtonColor(_btnFriends, UIUtil.BtnWrite);
		UIUtil.SetButtonColor(_btnGuild, UIUtil.BtnGray);
		UIUtil.SetButtonColor(_btnMessage, UIUtil.BtnGray);
	}

	private void _OnClickGuild(GameObject go)
	{
		Log.Debug("----------------- guild ");
		_scrollView.ResetPosition();
		// Resetting to zero rows clears the old tab's entries before the new data arrives.
		_container.Reset(0, 1, 0);
		_proxy.socialFriendPanelType = SocialFriendPanelType.Guild;
		UIUtil.SetButtonColor(_btnFriends, UIUtil.BtnGray);
		UIUtil.SetButtonColor(_btnGuild, UIUtil.BtnWrite);
		UIUtil.SetButtonColor(_btnMessage, UIUtil.BtnGray);
		_btnFriends.isEnabled = true;
		// The active tab is disabled so it cannot be clicked again, and the other two stay
		// enabled.
		_btnGuild.isEnabled = false;
		_btnMessage.isEnabled = true;
		// Passes an empty player array, so the guild list request carries no Facebook players.
		FacebookInfo[] players = new FacebookInfo[0];
		_proxy.GetFriendsList(SocialFriendType.Guild, players);
	}

	private void _OnClickBtnFriends(GameObject go)
	{
		Log.Debug("----------------- Friend ");
		_scrollView.ResetPosition();
		_container.Reset(0, 1, 0);
		_proxy.socialFriendPanelType = SocialFriendPanelType.FaceBookFriend;
		UIUtil.SetButtonColor(_btnFriends, UIUtil.BtnWrite);
		UIUtil.SetButtonColor(_btnGuild, UIUtil.BtnGray);
		UIUtil.SetButtonColor(_btnMessage, UIUtil.BtnGray);
		_btnFriends.isEnabled = false;
		_btnGuild.isEnabled = true;
		_btnMessage.isEnabled = true;
		// The friend list request goes through the Facebook helper instead of the proxy.
		FaceBookHelper.instance.GetUnInvitableFriendsList();
	}

	private void _OnClickBtnMessage(GameObject go)
	{
		Log.Debug("----------------- Message ");
		_scrollView.ResetPosition();
		_container.Reset(0, 1, 0);
		_proxy.socialFriendPanelType = SocialFriendPanelType.News;
		UIUtil.SetButtonColor(_btnFriends, UIUtil.BtnGray);
		UIUtil.SetButtonColor(_btnGuild, UIUtil.BtnGray);
		UIUtil.SetButtonColor(_btnMessage, UIUtil.BtnWrite);
		_btnFriends.isEnabled = true;
		_btnGuild.isEnabled = true;
		_btnMessage.isEnabled = false;
		_proxy.GetMessageList();
	}

	public void UpdateFriendsList()
	{
		if (_proxy.socialFriendPanelType != SocialFriendPanelType.FaceBookFriend)
		{
			return;
		}
		_scrollView.ResetPosition();
		if (_proxy.fbMapPlayerId != null && _proxy.fbMapPlayerId.Count > 0)
		{
			_btnAddFriend.gameObject.SetActive(false);
			try
			{
				// Resizes the container to one row per entry, then fills rows by matching index.
				_container.Reset(_proxy.fbMapPlayerId.Count, 1, _proxy.fbMapPlayerId.Count);
				for (int i = 0; i < _proxy.fbMapPlayerId.Count; i++)
				{
					SocialFriendsItem componentEx = Pool.GetComponent<SocialFriendsItem>(_container.items[i]);
					componentEx.UpdateFriendData(_proxy.fbMapPlayerId[i]);
				}
				return;
			}
			catch (Exception arg)
			{
				Log.Debug("CatchError" + arg);
				return;
			}
		}
		// A null or empty list shows zero rows and offers the add-friend button.
		_container.Reset(0, 1, 0);
		_btnAddFriend.gameObject.SetActive(true);
	}

	public void UpdateMessageList()
	{
		if (_proxy.socialFriendPanelType != SocialFriendPanelType.News)
		{
			return;
		}
		_btnAddFriend.gameObject.SetActive(false);
		_scrollView.ResetPosition();
		if (_proxy.socialInfoMsg.Count > 0)
		{
			if (_proxy.CanRecvAndSend())
			{
				// Three filtered groups are stacked in one container. For example, with 2
				// receive-and-send, 3 receive and 1 request entries, num=2, num2=5 and num3=6:
				// rows 0–1 use the first-row layout, rows 2–4 the second, and row 5 the third.
				List<SocialInfoMsg> list = _proxy.FilterRecvAndSendBtn();
				List<SocialInfoMsg> list2 = _proxy.FilterRecvBtn();
				List<SocialInfoMsg> list3 = _proxy.FilterRequestBtn();
				int num = list.Count;
				int num2 = list.Count + list2.Count;
				int num3 = list.Count + list2.Count + list3.Count;
				_container.Reset(num3, 1, num3);
				for (int i = 0; i < num; i++)
				{
					SocialFriendsItem componentEx = Pool.GetComponent<SocialFriendsItem>(_container.items[i]);
					componentEx.UpdataNewsFristRow(list[i]);
				}
				for (int j = num; j < num2; j++)
				{
					SocialFriendsItem componentEx2 = Pool.GetComponent<SocialFriendsItem>(_container.items[j]);
					// Subtracting the group's start index maps the container row back to its own
					// list, so j=2 reads list2[0].
					componentEx2.UpdateNewsSecondRow(list2[j - num]);
				}
				for (int k = num2; k < num3; k++)
				{
					SocialFriendsItem componentEx3 = Pool.GetComponent<SocialFriendsItem>(_container.items[k]);
					componentEx3.UpdateNewsThirdRow(list3[k - num2]);
				}
			}
			else
			{
				// The hint appears only once for the lifetime of this panel instance, because
				// nothing in this class resets _hintFlag.
				if (!_hintFlag)
				{
					Hint.Show(OTManager.Get("Receive10Times"));
					_hintFlag = true;
				}
				// When receiving is not allowed, only the request rows are listed, all with the
				// accept and refuse layout.
				List<SocialInfoMsg> list = _proxy.FilterRequestBtn();
				int count = list.Count;
				_container.Reset(count, 1, count);
				for (int l = 0; l < count; l++)
				{
					SocialFriendsItem componentEx4 = Pool.GetComponent<SocialFriendsItem>(_container.items[l]);
					componentEx4.UpdateNewsThirdRow(list[l]);
				}
			}
		}
		else
		{
			// The count here is zero, so this empties the container.
			_container.Reset(_proxy.socialInfoMsg.Count, 1, _proxy.socialInfoMsg.Count);
		}
	}

	public void UpdateGuildList()
	{
		if (_proxy.socialFriendPanelType != SocialFriendPanelType.Guild)
		{
			return;
		}
		// Unlike the friends tab, this tab neither resets the scroll position nor shows the
		// add-friend button when its list is empty.
		if (_proxy.guildFriendSocialInfo != null && _proxy.guildFriendSocialInfo.Count > 0)
		{
			_btnAddFriend.gameObject.SetActive(false);
			_container.Reset(_proxy.guildFriendSocialInfo.Count, 1, _proxy.guildFriendSocialInfo.Count);
			for (int i = 0; i < _proxy.guildFriendSocialInfo.Count; i++)
			{
				SocialFriendsItem componentEx = Pool.GetComponent<SocialFriendsItem>(_container.items[i]);
				componentEx.UpdateFriendData(_proxy.guildFriendSocialInfo[i]);
			}
		}
		else
		{
			_container.Reset(0, 1, 0);
		}
	}
}
