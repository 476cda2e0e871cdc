/// <summary>
/// Plain data holder pairing a name, a user ID and an icon URL string.
/// </summary>
public class GetFriendMsgDown
{
	public string name;

	public string userId;

	public string iconUrl;
}
