using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Managers;
using NetProtocol;
using Basic.Constants;
using Basic.Protocols;
using FastBuf;
using LitJson;

public class SocialMediator : Mediator
{

    public static string NAME = "SocialMediator";
    private SocialPanel _panel = null;
    private SocialFriendsPanel _friendsPanel = null;
    private SocialInvitePanel _invitePanel = null;
    private SocialRewardPanel _rewardPanel = null;
    private QzoneSocialPanel _qzoneSocialPanel = null;
	
	public SocialMediator() : base(NAME)
	{
	}

    public override void OnRegister()
	{
	}
	
	public override void OnRemove()
    {
	}
	
	public override IList<string> ListNotificationInterests()
    {
        List<string>list=new List<string>();
		
		list.Add(SocialNotes.SHOW_SOCIAL_PANEL);
		list.Add(SocialNotes.HIDE_SOCIAL_PANEL);
		
		list.Add(SocialNotes.UPDATE_SOCIAL_FRIENDS_PANEL);
		list.Add(SocialNotes.UPDATE_SOCIAL_MESSAGE_PANEL);
		
		list.Add(SocialNotes.SHOW_INVITE_PANEL); 
		list.Add(SocialNotes.UPDATE_INVITE_PANEL);
        list.Add(SocialNotes.HIDE_INVITE_ITEM);
		list.Add(SocialNotes.UPDATE_SOCIAL_GUILD_PANEL);

		list.Add(SocialNotes.UPDATA_INVITE_REWARD_PANEL);
		list.Add(SocialNotes.UPDATE_FACEBOOK_INVITE_FRIEND_COUNT);

        list.Add(SocialNotes.SHOW_QZONE_SOCIAL_PANEL);
        list.Add(SocialNotes.HIDE_QZONE_SOCIAL_PANEL);
        return list;
    }
	public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case SocialNotes.SHOW_SOCIAL_PANEL:
                #if (UNITY_IPHONE || UNITY_ANDROID ) 
                if (_panel == null)
                {
                    GameObject go = Pool.GetUI("GUI_FacebookInvite");
                    _panel = go.GetComponent<SocialPanel>();
                }
                #endif
                break;

            case SocialNotes.HIDE_SOCIAL_PANEL:
                if (_panel != null)
                {
                    Pool.Recycle(_panel.gameObject);
                    _panel = null;
                    _friendsPanel = null;
                    _invitePanel =  null;
                    _rewardPanel = null;
                }
                break;

            case SocialNotes.UPDATE_SOCIAL_FRIENDS_PANEL:
                if (_panel != null)
                {
                    _friendsPanel = Pool.GetComponent<SocialFriendsPanel>(_panel.friendsPanel);
                    _friendsPanel.UpdateFriendsList();
                }
                break;

            case SocialNotes.UPDATE_SOCIAL_MESSAGE_PANEL:
                if (_panel != null)
                {
                    _friendsPanel = Pool.GetComponent<SocialFriendsPanel>(_panel.friendsPanel);
                    _friendsPanel.UpdateMessageList();
                }
                break;

            case SocialNotes.UPDATE_INVITE_PANEL:
                if (_panel != null)
                {
                    if (_invitePanel == null)
                    {
                        _invitePanel = Pool.GetComponent<SocialInvitePanel>(_panel.invitePanel);
                    }
                    _invitePanel.UpdateSocialInvitePanel();
                }
                break;

            case SocialNotes.HIDE_INVITE_ITEM:
                if (_panel != null)
                {
                    if (_invitePanel == null)
                    {
                        _invitePanel = Pool.GetComponent<SocialInvitePanel>(_panel.invitePanel);
                    }
                    _invitePanel.HideInviteItems((int)notification.Body);
                }
               break;

            case SocialNotes.UPDATA_INVITE_REWARD_PANEL:
                if (_panel != null)
                {
                    if (_rewardPanel == null)
                    {
                        _rewardPanel = Pool.GetComponent<SocialRewardPanel>(_panel.inviteRewardPanel);
                    }
                    _rewardPanel.UpdateContent();
                }
                break;

            case SocialNotes.SHOW_INVITE_PANEL:
                if (_panel != null)
                {
                    _panel.OnClickInvite();
                }
                break;

            case SocialNotes.UPDATE_SOCIAL_GUILD_PANEL:
                if (_panel != null)
                {
                    if (_friendsPanel != null)
                    {
                        _friendsPanel.UpdateGuildList();
                    }
                    else
                    {
                        _friendsPanel = Pool.GetComponent<SocialFriendsPanel>(_panel.friendsPanel);
                        _friendsPanel.UpdateGuildList();
                    }

                }
                break;
            case SocialNotes.UPDATE_FACEBOOK_INVITE_FRIEND_COUNT:
                if (_panel != null)
                {
                    _panel.UpdateInviteCount();
                }
                break;

            default:
                break;
        }
    }
}
