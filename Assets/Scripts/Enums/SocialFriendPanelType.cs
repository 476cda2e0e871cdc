/// <summary>
/// Friend panel kinds valued 0 to 2; the default value is FaceBookFriend.
/// </summary>
public enum SocialFriendPanelType
{
    FaceBookFriend = 0,
    Guild = 1,
    News = 2,
}
