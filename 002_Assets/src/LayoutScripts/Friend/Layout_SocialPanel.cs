/*
 * Social panel references: friends and invite buttons, their sprites and panel roots, a bind
 * button and a close button.
 */
using UnityEngine;

public class Layout_SocialPanel : Layout_Panel
{
    public UIButton btnFriends;

    public UIButton btnInvite;

    public UIButton btnFacebookBind;

    public UIButton btnClose;

    public UISprite imgFriends;

    public UISprite imgInvite;

    public GameObject friendsPanel;

    public GameObject invitePanel;
}
