/// <summary>
/// Invite kinds; only InviteFaceBook, value 1, is defined.
/// </summary>
public enum SocialInviteFriendType
{
    InviteFaceBook = 1,
}
