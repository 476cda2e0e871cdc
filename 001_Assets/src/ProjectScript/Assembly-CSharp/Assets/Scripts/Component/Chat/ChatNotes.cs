/// <summary>
/// Notification names for the chat module, shared by ChatProxy, ChatMediator, the module and the
/// commands; each value equals its constant's name, so a string literal and the constant match.
/// </summary>
public class ChatNotes
{
    public const string SHOW_CHAT_PANEL = "SHOW_CHAT_PANEL";

    public const string HIDE_CHAT_PANEL = "HIDE_CHAT_PANEL";

    public const string UPDATE_NEWS = "UPDATE_NEWS";
    public const string UPDATE_NEWS_ONLY = "UPDATE_NEWS_ONLY";

    public const string SHARE_REWARD = "SHARE_REWARD";

	public const string SHOW_FIGHT_REPLAY_PANEL = "SHOW_FIGHT_REPLAY_PANEL";

	public const string START_PRIVATE_CHAT = "START_PRIVATE_CHAT";

	public const string SHOW_CHAT_PLAYER_INFO = "SHOW_CHAT_PLAYER_INFO";

	public const string HIDE_CHAT_PLAYER_INFO = "HIDE_CHAT_PLAYER_INFO";

	public const string HAS_NEW_PRIVATE_CHAT = "HAS_NEW_PRIVATE_CHAT";

	public const string UPDATE_PRIVATE_CHAT = "UPDATE_PRIVATE_CHAT";
}
