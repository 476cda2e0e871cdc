/// <summary>
/// Names the notifications used by the sign-in classes. They cover requests routed to SignInCmd
/// (fetch data, claim the reward, refresh state) and show, hide and refresh signals for the
/// sign-in, reward and item-info panels. Each value equals its constant's name.
/// </summary>
public class SignInNote  {
    public const string GET_SIGNIN_DATA = "GET_SIGNIN_DATA";
    public const string UPDATE_SIGNIN_DATA = "UPDATE_SIGNIN_DATA";
    public const string SHOW_SIGNIN_PANEL = "SHOW_SIGNIN_PANEL";
    public const string HIDE_SIGNIN_PANEL = "HIDE_SIGNIN_PANEL";
    public const string UPDATE_SIGNIN_PANEL = "UPDATE_SIGNIN_PANEL";

    public const string SHOW_SIGNINREWARD_PANEL = "SHOW_SIGNINREWARD_PANEL";
    public const string HIDE_SIGNINREWARD_PANEL = "HIDE_SIGNINREWARD_PANEL";

    public const string SHOW_SIGNIN_ITEM_INFO = "SHOW_SIGNIN_ITEM_INFO";
    public const string HIDE_SIGNIN_ITEM_INFO = "HIDE_SIGNIN_ITEM_INFO";

    public const string GET_SIGNIN_REWARD = "GET_SIGNIN_REWARD";
    public const string SHOW_GET_SIGNIN_REWARD_PANEL = "SHOW_GET_SIGNIN_REWARD_PANEL";
    public const string HIDE_GET_SIGNIN_REWARD_PANEL = "HIDE_GET_SIGNIN_REWARD_PANEL";
}
