/// <summary>
/// Social kinds valued 0 to 2; the default value is Friend.
/// </summary>
public enum SocialType
{
    Friend = 0,
    Invite = 1,
    Reward = 2,
}
