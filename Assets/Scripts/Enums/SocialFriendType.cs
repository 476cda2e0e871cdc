/// <summary>
/// Two friend kinds valued 1 and 2; zero has no name.
/// </summary>
public enum SocialFriendType
{
    FaceBook = 1,
    Guild = 2,
}
