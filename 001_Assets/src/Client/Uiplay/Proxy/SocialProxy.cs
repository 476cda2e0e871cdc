/*
 * Keeps the client-side state of the social features: friend gift flags, friend and guild lists,
 * invite lists and the invited-friend count. Requests go out through ProtocolManager under numeric
 * ids, and OnRegister subscribes handlers for the matching replies. Each handler updates one of
 * the lists held here and then raises a string notification so views can redraw. Gift replies from
 * several ids merge into _socialInfoMsg, which the Filter and isBtnShow methods read back.
 * OnRegister must run before any request is sent, or its reply has no handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using Basic.LuaEx.Command;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using Basic.LuaEx;
using System.Linq;

/// <summary>
/// One row per friend, keyed by Id together with type, that collects the gift states reported by
/// the server; each bool flag is set when that friend appears in the matching gift list.
/// </summary>
public class SocialInfoMsg
{
	public long Id;
	public bool present = false;
	public bool presentBe = false;
	public bool extract = false;
	public bool abandon = false;
	public bool claim = false;
	public bool claimBe = false;
	/// <summary>
	/// Part of the row key: the same Id with a different type gets a separate row.
	/// </summary>
	public byte type;
	/// <summary>
	/// Set only when the row is first created; later merges for the same key leave it unchanged.
	/// </summary>
	public string nickName;
}

public class SocialProxy : Proxy
{
	/// <summary>
	/// CanRecvAndSend returns false once this many rows have both presentBe and extract set.
	/// </summary>
	const int _recvNum = 10;

	/// <summary>
	/// Switch labels for _InsertSocialInfo; each picks which SocialInfoMsg flag a merged gift entry
	/// sets.
	/// </summary>
	const string _present = "present";
	const string _presentBe = "presentBe";
	const string _extract = "extract";
	const string _abandon = "abandon";
	const string _claim = "claim";
	const string _claimBe = "claimBe";

	SocialType _socialType = SocialType.Friend;

	public static new string NAME = "SocialProxy";

	/// <summary>
	/// Consulted when a friend-list reply comes back empty, to choose which panel notification to
	/// send.
	/// </summary>
	SocialFriendPanelType _socialFriendPanelType = SocialFriendPanelType.FaceBookFriend;

	/// <summary>
	/// Merged gift state; filled by gift replies and never cleared anywhere in this class.
	/// </summary>
	List<SocialInfoMsg> _socialInfoMsg = new List<SocialInfoMsg>();

	/// <summary>
	/// Non-guild friend-list reply (first entry type 1), sorted by closer descending;
	/// ShowMessageName maps playerId to userId through it.
	/// </summary>
	List<SocialInfoDown> _fbMapPlayerId = new List<SocialInfoDown>();

	List<InviteFacebookInfo> _invitedFriendDown = new List<InviteFacebookInfo>();

	/// <summary>
	/// Ids collected between BeginInvite and EndInvite; EndInvite empties it after building the
	/// upload.
	/// </summary>
	List<string> _invitingFaceBookIds = new List<string>();

	List<SocialInfoDown> _guildFriendSocialInfo = new List<SocialInfoDown>();

	int _friendPageIndex;

	int _invitePageIndex;

	bool _isUpdate;

	public SocialProxy() : base(NAME) { }

	public SocialType socialType
	{
		get
		{
			return _socialType;
		}
		set 
		{
			_socialType = value;
		}
	}

	public SocialFriendPanelType socialFriendPanelType
	{
		get { return _socialFriendPanelType; }
		set { _socialFriendPanelType = value; }
	}

	public int friendPageIndex
	{
		get { return _friendPageIndex; }
		set { _friendPageIndex = value; }
	}

	public int invitePageIndex
	{
		get { return _invitePageIndex; }
		set { _invitePageIndex = value; }
	}

	public List<SocialInfoMsg> socialInfoMsg { get { return _socialInfoMsg; } }

	public List<SocialInfoDown> fbMapPlayerId { get { return _fbMapPlayerId; } }

	public List<InviteFacebookInfo> invitedFriendDown { get { return _invitedFriendDown; } }

	public List<SocialInfoDown> guildFriendSocialInfo { get { return _guildFriendSocialInfo; } }

	int _faceBookInvitedFriendCount;

	public int faceBookInvitedFriendCount
	{
		get { return _faceBookInvitedFriendCount; }
		set { _faceBookInvitedFriendCount = value; }
	}

	/// <summary>
	/// Every listener added here is paired with a RemoveListener in OnRemove using the same id and
	/// handler; a pair whose id or handler differs would leave the subscription active after
	/// removal.
	/// </summary>
	public override void OnRegister()
	{
		base.OnRegister();

		ProtocolManager.AddListener<PtAction<GetSocialInfoDown>>(29000, _OnGetSocialInfo);
		ProtocolManager.AddListener<PtAction<SendToFriendsDown>>(29001, _OnDealSendToFriends);
		ProtocolManager.AddListener<PtAction<SendToFriendBeDown>>(29002, _OnDealSendToFriendBe);
		ProtocolManager.AddListener<PtAction<RequestFromFriendsDown>>(29005, _OnDealRequestFromFriends);
		ProtocolManager.AddListener<PtAction<RequestFromFriendsBeDown>>(29006, _OnDealRequestFromFriendsBe);
		ProtocolManager.AddListener<PtAction<ExtractFriendGiftDown>>(29003, _OnDealExtractFriendGift);
		ProtocolManager.AddListener<PtAction<AbandonFriendGiftClaimDown>>(29007, _OnDealAbandonFriendGiftClaim);
		ProtocolManager.AddListener<PtAction<GetFriendListDown>>(29010, _OnGetFriendsList);
		ProtocolManager.AddListener<PtAction<InvitedListDown>>(29011, _OnGetInvitedList);
		ProtocolManager.AddListener<PtAction<GetInvitedFriendCountDown>>(25002, _OnGetInvitedFriendDown);

		// DealFacebookFriendsList runs once FaceBookHelper reports its friend data, which starts
		// the 29010 friend-list request.
		FaceBookHelper.instance.UnInvitableFriendsMsgSucceed(() =>
		{
			DealFacebookFriendsList();
		});
	}

	public override void OnRemove()
	{
		base.OnRemove();

		ProtocolManager.RemoveListener<PtAction<GetSocialInfoDown>>(29000, _OnGetSocialInfo);
		ProtocolManager.RemoveListener<PtAction<SendToFriendsDown>>(29001, _OnDealSendToFriends);
		ProtocolManager.RemoveListener<PtAction<SendToFriendBeDown>>(29002, _OnDealSendToFriendBe);
		ProtocolManager.RemoveListener<PtAction<RequestFromFriendsDown>>(29005, _OnDealRequestFromFriends);
		ProtocolManager.RemoveListener<PtAction<RequestFromFriendsBeDown>>(29006, _OnDealRequestFromFriendsBe);
		ProtocolManager.RemoveListener<PtAction<ExtractFriendGiftDown>>(29003, _OnDealExtractFriendGift);
		ProtocolManager.RemoveListener<PtAction<AbandonFriendGiftClaimDown>>(29007, _OnDealAbandonFriendGiftClaim);
		ProtocolManager.RemoveListener<PtAction<GetFriendListDown>>(29010, _OnGetFriendsList);
		ProtocolManager.RemoveListener<PtAction<InvitedListDown>>(29011, _OnGetInvitedList);
		ProtocolManager.RemoveListener<PtAction<GetInvitedFriendCountDown>>(25002, _OnGetInvitedFriendDown);
	}

	/// <summary>
	/// Reply to GetInvitedFriendCount (id 25002); it stores the count and notifies. A nonzero
	/// errCode leaves the old count in place.
	/// </summary>
	void _OnGetInvitedFriendDown(int errCode,GetInvitedFriendCountDown down = null)
	{
		if (errCode == 0)
		{
			_faceBookInvitedFriendCount = down.inviteCount;
			SendNotification("UPDATE_FACEBOOK_INVITE_FRIEND_COUNT");
		}
	}

	/// <summary>
	/// Replaces the guild list wholesale with the reply's socialInfo and notifies the guild panel.
	/// </summary>
	void _OnGetGuildList(int errCode, GetFriendListDown down = null)
	{
		if (errCode == 0)
		{
			_guildFriendSocialInfo.Clear();
			_guildFriendSocialInfo.AddRange(down.socialInfo);

			SendNotification("UPDATE_SOCIAL_GUILD_PANEL");

		}
	}

	/// <summary>
	/// Reply to id 29011, which EndInvite requests. An empty invitedList keeps the previous list
	/// and sends no notification; a non-empty one replaces the list with a copy of the array.
	/// </summary>
	void _OnGetInvitedList(int errCode, InvitedListDown down = null)
	{
		if (errCode == 0)
		{
			Log.Debug("================= _OnGetInvitedList : "+down.invitedList.Length);
			if (down.invitedList.Length>0)
			{

				_invitedFriendDown = new List<InviteFacebookInfo>(down.invitedList);
				FaceBookHelper.instance.RemoveInvitedFriends();

				this.SendNotification("UPDATE_INVITE_PANEL");
			}

		}
	}

	/// <summary>
	/// Merges the six gift arrays of the reply into _socialInfoMsg without clearing it first, so
	/// flags only turn on here. No notification is sent.
	/// </summary>
	void _OnGetSocialInfo(int errCode, GetSocialInfoDown args = null)
	{
		if (errCode == 0)
		{
			_convertSocialInfoDown(_present, args.present, ref _socialInfoMsg);
			_convertSocialInfoDown(_presentBe, args.presentBe, ref _socialInfoMsg);
			_convertSocialInfoDown(_extract, args.extract, ref _socialInfoMsg);
			_convertSocialInfoDown(_abandon, args.abandon, ref _socialInfoMsg);
			_convertSocialInfoDown(_claim, args.claim, ref _socialInfoMsg);
			_convertSocialInfoDown(_claimBe, args.claimBe, ref _socialInfoMsg);
		}
	}

	/// <summary>
	/// Applies _InsertSocialInfo to each entry; an empty array changes nothing.
	/// </summary>
	void _convertSocialInfoDown(string type, FriendGift[] friendGift, ref List<SocialInfoMsg> socialInfo)
	{
		foreach (var friend in friendGift)
		{
			_InsertSocialInfo(type, friend, ref socialInfo);
		}
	}

	/// <summary>
	/// Upserts by (Id, type): a missing key gets a new row with only the flag for this type set,
	/// and an existing row gets that flag set to true. For example, merging present and then
	/// presentBe for id 7, type 1 gives one row with both flags true. An unknown type string
	/// matches no case and does nothing.
	/// </summary>
	void _InsertSocialInfo(string type, FriendGift friend, ref List<SocialInfoMsg> socialInfo)
	{
		switch (type)
		{
			case _present:
				if (!socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					SocialInfoMsg present = new SocialInfoMsg();
					present.Id = friend.id;
					present.type = friend.type;
					present.nickName = friend.nickName;
					present.present = true;
					
					socialInfo.Add(present);
					present = null;
				}
				else if (socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					socialInfo.Find(x => { return x.Id == friend.id && x.type == friend.type; }).present = true;
				}
				break;
			case _presentBe:
                  if (!socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
			    {
				  SocialInfoMsg presentBe = new SocialInfoMsg();
				  presentBe.Id = friend.id;
				  presentBe.type = friend.type;
				  presentBe.nickName = friend.nickName;
				  presentBe.presentBe = true;
				  socialInfo.Add(presentBe);
				  presentBe = null;
			    }
        		else if (socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					socialInfo.Find(x => { return x.Id == friend.id && x.type == friend.type; }).presentBe = true;
				}
				break;
			case _extract:
                if (!socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					SocialInfoMsg extract = new SocialInfoMsg();
					extract.Id = friend.id;
					extract.type = friend.type;
					extract.nickName = friend.nickName;
					extract.extract = true;
					socialInfo.Add(extract);
					extract = null;
				}
				else if (socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					socialInfo.Find(x => { return x.Id == friend.id && x.type == friend.type; }).extract = true;
				}
				break;
			case _abandon:
              if (!socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					SocialInfoMsg abandon = new SocialInfoMsg();
					abandon.Id = friend.id;
					abandon.type = friend.type;
					abandon.nickName = friend.nickName;
					abandon.abandon = true;
					socialInfo.Add(abandon);
					abandon = null;
				}
				else if (socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					socialInfo.Find(x => { return x.Id == friend.id && x.type == friend.type; }).abandon = true;
				}
				break;
			case _claim:
                if (!socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					SocialInfoMsg claim = new SocialInfoMsg();
					claim.Id = friend.id;
					claim.type = friend.type;
					claim.nickName = friend.nickName;
					claim.claim = true;
					socialInfo.Add(claim);
					claim = null;
				}
				else if (socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					socialInfo.Find(x => { return x.Id == friend.id && x.type == friend.type; }).claim = true;
				}
				break;
			case _claimBe:
                if (!socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					SocialInfoMsg claimBe = new SocialInfoMsg();
					claimBe.Id = friend.id;
					claimBe.type = friend.type;
					claimBe.nickName = friend.nickName;
					claimBe.claimBe = true;
					socialInfo.Add(claimBe);
					claimBe = null;
				}
				else if (socialInfo.Exists(x => { return x.Id == friend.id && x.type == friend.type; }))
				{
					socialInfo.Find(x => { return x.Id == friend.id && x.type == friend.type; }).claimBe = true;
				}
				break;
		}
	}

	/// <summary>
	/// Clears claimBe on the first row with this friendId that has claimBe set, whatever its type;
	/// the type and nickName arguments are not read.
	/// </summary>
	void _DeleteSocialInfo(string type, long friendId, string nickName, ref List<SocialInfoMsg> socialInfo)
	{
		if (socialInfo.Exists(x => { return x.Id == friendId && x.claimBe; }))
		{
			socialInfo.Find(x => { return x.Id == friendId && x.claimBe; }).claimBe = false;
		}
	}

	/// <summary>
	/// Reply to SendToFriend (29001): shows a hint, marks the friend as presented and refreshes the
	/// message panel.
	/// </summary>
	void _OnDealSendToFriends(int errCode, SendToFriendsDown args = null)
	{
		if (errCode == 0)
		{
			Hint.Show(OTManager.Get("Sent"));
            _InsertSocialInfo(_present, new FriendGift()
            {
                id = args.friendId,
                type = args.type,
                nickName = args.nickName
            }, ref _socialInfoMsg);

            UpdateMessageList();
		}
	}

	/// <summary>
	/// Reply to RequestFromFriend (29005): sets the claim flag; unlike the other gift replies it
	/// does not call UpdateMessageList.
	/// </summary>
	void _OnDealRequestFromFriends(int errCode, RequestFromFriendsDown args = null)
	{
		if (errCode == 0)
		{
            Hint.Show(OTManager.Get("Request"));
			_InsertSocialInfo(_claim, new FriendGift()
			{
				id = args.friendId,
				type = args.type,
				nickName = args.nickName
			}, ref _socialInfoMsg);
		}
	}

	/// <summary>
	/// Reply to ExtractFriendGift (29003): marks the gift extracted, refreshes, then shows the new
	/// JudgeRecvTime count. That count includes this row only if it already had presentBe set.
	/// </summary>
	void _OnDealExtractFriendGift(int errCode, ExtractFriendGiftDown args = null)
	{
		if (errCode == 0)
		{
			Hint.Show(OTManager.Get("recv"));
			_InsertSocialInfo(_extract, new FriendGift()
			{
				id = args.friendId,
				type = args.type,
				nickName = args.nickName
			}, ref _socialInfoMsg);

			UpdateMessageList();

			Hint.Show(OTManager.Get("YouHaveRecvTimesStrengh", JudgeRecvTime().ToString()));
		}
	}

    /// <summary>
    /// Reply to AbandonFriendGiftClaim (29007): drops the pending incoming claim for that friend
    /// and refreshes.
    /// </summary>
    void _OnDealAbandonFriendGiftClaim(int errCode, AbandonFriendGiftClaimDown args = null)
	{
		if (errCode == 0)
		{
			Hint.Show(OTManager.Get("refuse"));
			_DeleteSocialInfo(_claimBe, args.friendId, args.nickName, ref _socialInfoMsg);
			UpdateMessageList();
		}
	}

	/// <summary>
	/// Server push (29002): the Exists check skips the insert and the refresh when the row already
	/// has presentBe, so a repeated push does not redraw the panel again.
	/// </summary>
	void _OnDealSendToFriendBe(int errCode, SendToFriendBeDown args = null)
	{
		if (errCode == 0 && !_socialInfoMsg.Exists(x => { return x.presentBe && x.Id == args.friendId && x.type == args.type; }))
		{
			_InsertSocialInfo(_presentBe, new FriendGift()
			{
				id = args.friendId,
				type = args.type,
				nickName = args.nickName
			}, ref _socialInfoMsg);

			UpdateMessageList();
		}
	}

	/// <summary>
	/// Server push (29006): same duplicate guard as _OnDealSendToFriendBe, but for the claimBe
	/// flag.
	/// </summary>
	void _OnDealRequestFromFriendsBe(int errCode, RequestFromFriendsBeDown args = null)
	{
		if (errCode == 0 && !_socialInfoMsg.Exists(x => { return x.claimBe && x.Id == args.friendId && x.type == args.type; }))
		{
			_InsertSocialInfo(_claimBe, new FriendGift()
			{
				id = args.friendId,
				type = args.type,
				nickName = args.nickName
			}, ref _socialInfoMsg);

			UpdateMessageList();
		}
	}

	/// <summary>
	/// Turns FaceBookHelper's friend list into a FacebookInfo array and asks the server for the
	/// matching players; the reply arrives in _OnGetFriendsList.
	/// </summary>
	void DealFacebookFriendsList()
	{
		UnityEngine.Debug.Log("========  DealFacebookFriendsList finish !!!");

		if (FaceBookHelper.instance.unInvitableFriendsMsgList.Count>0)
		{
			List<FacebookInfo> id = new List<FacebookInfo>();

			for (var i = 0; i < FaceBookHelper.instance.unInvitableFriendsMsgList.Count; i++)
			{
				FacebookInfo facebookInfo = new FacebookInfo();
				// Fixed platform value, the same one used in EndInvite and SendToInvatable.
				facebookInfo.platform = 20000000;
				facebookInfo.userId = FaceBookHelper.instance.unInvitableFriendsMsgList[i].userId;
				id.Add(facebookInfo);
				facebookInfo = null;
			}

			var facebookInfoDown = id.ToArray();

                // Set before the request so that an empty 29010 reply still notifies the friends
                // panel.
                _socialFriendPanelType = SocialFriendPanelType.FaceBookFriend;
                GetFriendsList(SocialFriendType.FaceBook, facebookInfoDown);
		}
		else
		{
			// No friends to look up, so the panel is notified directly and no request is sent.
			this.SendNotification("UPDATE_SOCIAL_FRIENDS_PANEL");
		}
	}

	/// <summary>
	/// Reply to GetFriendsList. The type of the first entry decides the target list for the whole
	/// reply: 1 fills _fbMapPlayerId, anything else fills _guildFriendSocialInfo. An empty reply
	/// leaves both lists unchanged and only notifies by _socialFriendPanelType.
	/// </summary>
	void _OnGetFriendsList(int errCode, GetFriendListDown args = null)
	{
        Log.Debug("========  _OnGetFriendsList finish !!!");
		if (errCode == 0)
		{
			if (args.socialInfo.Length > 0)
			{
				Log.Debug(" ================ args.socialInfo.Length : " + args.socialInfo.Length); 
				if (args.socialInfo[0].type == 1)
				{
					_fbMapPlayerId.Clear();
					_fbMapPlayerId.AddRange(args.socialInfo);

					// Sorts descending by closer; for example, values 5, 2, 9 end up as 9, 5, 2.
					_fbMapPlayerId.Sort((SocialInfoDown a, SocialInfoDown b) => { return b.closer.CompareTo(a.closer); });

					Log.Debug("--------------------------- Update facebook ------------");

					this.SendNotification("UPDATE_SOCIAL_FRIENDS_PANEL");
				}
				else
				{
					_guildFriendSocialInfo.Clear();
					_guildFriendSocialInfo.AddRange(args.socialInfo);

					_guildFriendSocialInfo.Sort((SocialInfoDown a, SocialInfoDown b) => { return b.closer.CompareTo(a.closer); });

					Log.Debug("--------------------------- Update guild ------------");

					this.SendNotification("UPDATE_SOCIAL_GUILD_PANEL");
				}
			}
			else
			{
				// Any panel type other than these two cases sends no notification.
				switch (_socialFriendPanelType)
				{
					case SocialFriendPanelType.FaceBookFriend:
						this.SendNotification("UPDATE_SOCIAL_FRIENDS_PANEL");
						break;
					case SocialFriendPanelType.Guild:
						this.SendNotification("UPDATE_SOCIAL_GUILD_PANEL");
						break;
				}
			}
		}
	}

	public void SendToFriend(SendToFriendsUp sendToFriend)
	{
        ProtocolManager.Send(29001, sendToFriend);
	}

	public void RequestFromFriend(RequestFromFriendsUp requestFromFriend)
	{
		ProtocolManager.Send(29005, requestFromFriend);
	}

	public void ExtractFriendGift(ExtractFriendGiftUp extractFriendGift)
	{
		ProtocolManager.Send(29003, extractFriendGift);
	}

	public void AbandonFriendGift(AbandonFriendGiftUp abandonFriendGift)
	{
		ProtocolManager.Send(29004, abandonFriendGift);
	}

	public void AbandonFriendGiftClaim(AbandonFriendGiftClaimUp abandonFriendGiftClaim)
	{
		ProtocolManager.Send(29007, abandonFriendGiftClaim);
	}

    /// <summary>
    /// The enum value is cast to a byte, so it must fit in 0 to 255; the Id array is sent as the
    /// facebookinfo field.
    /// </summary>
    public void GetFriendsList(SocialFriendType socialFriendType, FacebookInfo[] Id)
	{
        ProtocolManager.Send(29010, new GetFriendListUp() { type = (byte)socialFriendType, facebookinfo = Id });
	}

	public void GetMessageList()
	{
		this.SendNotification("UPDATE_SOCIAL_MESSAGE_PANEL");
	}

	/// <summary>
	/// Only forwards to GetMessageList, which raises the message panel notification.
	/// </summary>
	public void UpdateMessageList()
	{
		GetMessageList();
	}

	/// <summary>
	/// True when this player's (Id, type) row has present set.
	/// </summary>
	public bool isSendBtnShow(SocialInfoDown item)
	{
        return _socialInfoMsg.Exists(x => { bool value = true; return x.Id == item.playerId && x.type == item.type && x.present == value; });
	}

	/// <summary>
	/// True when the row for this player's (Id, type) has any of claim, extract or presentBe set;
	/// each condition scans the list separately.
	/// </summary>
	public bool isRequestBtnShow(SocialInfoDown item)
	{
		return _socialInfoMsg.Exists(x => { bool value = true; return x.Id == item.playerId && x.type == item.type && x.claim == value; }) ||
			_socialInfoMsg.Exists(x => { bool value = true; return x.Id == item.playerId && x.type == item.type && x.extract == value; }) ||
			_socialInfoMsg.Exists(x => { bool value = true; return x.Id == item.playerId && x.type == item.type && x.presentBe == value; });
	}

	/// <summary>
	/// Resolves a playerId to a display name in two steps: playerId to userId through
	/// _fbMapPlayerId, then userId to name through FaceBookHelper's list. Returns an empty string
	/// when the player is not in _fbMapPlayerId.
	/// </summary>
	public string ShowMessageName(long Id)
	{
		string name = string.Empty;
		if (_fbMapPlayerId.Exists(x => { return x.playerId == Id; }))
		{
			name = FaceBookHelper.instance.unInvitableFriendsMsgList.Find(x => { return x.userId == _fbMapPlayerId.Find(y => { return y.playerId == Id; }).userId; }).name;
		}
		return name;
	}

	/// <summary>
	/// Counts rows with both presentBe and extract set; for example, 9 such rows returns true and
	/// 10 returns false.
	/// </summary>
	public bool CanRecvAndSend()
	{
		int canRecvAmount = 0; 
		for (int i = 0; i < _socialInfoMsg.Count; i ++)
		{
			if (_socialInfoMsg[i].presentBe && _socialInfoMsg[i].extract)
				canRecvAmount += 1;
		}
		if (canRecvAmount >= _recvNum)
			return false;
		return true;
	}

	/// <summary>
	/// Same count as CanRecvAndSend, returned as a number for the hint text.
	/// </summary>
	public int JudgeRecvTime()
	{
		int canRecvAmount = 0;
		for (int i = 0; i < _socialInfoMsg.Count; i++)
		{
			if (_socialInfoMsg[i].presentBe && _socialInfoMsg[i].extract)
				canRecvAmount += 1;
		}
		return canRecvAmount;
	}

	/// <summary>
	/// Received gifts that are not yet extracted and whose sender has not been presented to yet.
	/// Together with FilterRecvBtn this splits the unextracted presentBe rows by the present flag.
	/// </summary>
	public List<SocialInfoMsg> FilterRecvAndSendBtn()
	{
		List<SocialInfoMsg> list = new List<SocialInfoMsg>();
		for (int i = 0; i < _socialInfoMsg.Count; i++)
		{
			if (_socialInfoMsg[i].presentBe && !_socialInfoMsg[i].extract && !_socialInfoMsg[i].present )
			{
				list.Add(_socialInfoMsg[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Received gifts that are not yet extracted where a present has already been sent back.
	/// </summary>
	public List<SocialInfoMsg> FilterRecvBtn()
	{
		List<SocialInfoMsg> list = new List<SocialInfoMsg>();
		for (int i = 0; i < _socialInfoMsg.Count; i++)
		{
			if (_socialInfoMsg[i].presentBe && !_socialInfoMsg[i].extract && _socialInfoMsg[i].present)
			{
				list.Add(_socialInfoMsg[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Incoming claims (claimBe) from friends who have not been presented to yet.
	/// </summary>
	public List<SocialInfoMsg> FilterRequestBtn()
	{
		List<SocialInfoMsg> list = new List<SocialInfoMsg>();
		for (int i = 0; i < _socialInfoMsg.Count; i++)
		{
			if ( _socialInfoMsg[i].claimBe && !_socialInfoMsg[i].present)
			{
				list.Add(_socialInfoMsg[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Sends id 25001 with the given requestId as userId; FaceBookHelper.instance.RequestId is only
	/// logged.
	/// </summary>
	public void SendToInvatable(string requestId)
	{
		UnityEngine.Debug.Log("Run in SendToInvatable ---->"+20000000+" RequestId ----->"+FaceBookHelper.instance.RequestId);
        ProtocolManager.instance.SendMessage(25001, new SendFBInvationUp()
		{
            platformId = 20000000L,
			userId = requestId
		});
	}

	public void ResetInvite()
	{
		_invitingFaceBookIds.Clear();
	}

	/// <summary>
	/// Adds one id to the pending list; duplicates are not checked, so the same id twice yields two
	/// upload entries.
	/// </summary>
	public void BeginInvite(string facebookId)
	{
		_invitingFaceBookIds.Add(facebookId);
	}

	/// <summary>
	/// Keeps a reference to the caller's list instead of copying it, so the Clear in EndInvite or
	/// ResetInvite also empties the caller's list.
	/// </summary>
	public void BeginInvite(List<string> facebookIds)
	{
		_invitingFaceBookIds = facebookIds;
	}

	/// <summary>
	/// Builds one InviteFacebookInfo per pending id, filling only platform and the name looked up
	/// from FaceBookHelper. It then clears the pending list and sends the upload (29012) before
	/// requesting the invited list (29011). The 29011 reply goes to _OnGetInvitedList.
	/// </summary>
	public void EndInvite()
	{
		SendInvitedList sendInvitedList = new SendInvitedList();
		sendInvitedList.invitedList = new InviteFacebookInfo[_invitingFaceBookIds.Count];
		Log.Debug(" ------------------------ end ivite num : "+_invitingFaceBookIds.Count+" sendInvitedList.invitedList : "+ sendInvitedList.invitedList.Length);
		for (var i = 0; i < _invitingFaceBookIds.Count; i++)
		{
			Log.Debug(" ------- end Invite : index : "+i+"  id : "+_invitingFaceBookIds[i]);
			InviteFacebookInfo facebookInfo = new InviteFacebookInfo();
			facebookInfo.platform = 20000000;
			facebookInfo.userName = FaceBookHelper.instance.GetInvitedFriedNameById(_invitingFaceBookIds[i]);
			sendInvitedList.invitedList[i] = facebookInfo;
		}
		_invitingFaceBookIds.Clear();

        ProtocolManager.instance.SendMessage(29012, sendInvitedList);
        ProtocolManager.instance.SendMessage(29011, null);
	}

	/// <summary>
	/// Coroutine that does nothing unless _isUpdate is true; in that case it waits one second,
	/// notifies the invite panel and resets the flag so the next run is a no-op.
	/// </summary>
	IEnumerator UpdateInvitePanel()
	{
        if (_isUpdate)
        {
            yield return new WaitForSeconds(1.0f);
            SendNotification("UPDATE_INVITE_PANEL");
            _isUpdate = false;
        }
          
		yield return null;
	}

	/// <summary>
	/// The reply comes back on id 25002 to _OnGetInvitedFriendDown; the enum value is cast to a
	/// byte.
	/// </summary>
	public void GetInvitedFriendCount(SocialInviteFriendType type)
	{
        ProtocolManager.instance.SendMessage(25002, new GetInvitedFriendCountUp()
		{
			inviteType = (byte)type
		});
	}
}
