/*
 * Invite entry made of a texture icon and a name label.
 */
using UnityEngine;

public class Layout_SocialInviteItem : MonoBehaviour
{
    public UITexture Icon;
    public UILabel name;
}
