/*
 * Inspector-assigned references to two buttons and two sprites for the friends panel.
 */
using UnityEngine;

public class Layout_SocialFriendsPanel : MonoBehaviour
{
    public UIButton btnFriends;

    public UIButton btnMessage;

    public UISprite imgFriends;

    public UISprite imgMessage;
}
