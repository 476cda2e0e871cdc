/// <summary>
/// Notification names that the login mediator listens for: a pair that shows and hides the server
/// selection panel, a pair for the login logo, two show and hide pairs for connection loading
/// hints, a server refresh, and a progress panel layout request.
/// </summary>
public class LoginNotes
{
	//登录主界面
	public const string SHOW_SELECT_PANEL 		= "SHOW_SELECT_PANEL";
	public const string HIDE_SELECT_PANEL 		= "HIDE_SELECT_PANEL";
	public const string UPDATE_SERVER 			= "UPDATE_SERVER";
	public const string SHOW_LOGIN_LOGO 		= "SHOW_LOGIN_LOGO";
	public const string HIDE_LOGIN_LOGO 		= "HIDE_LOGIN_LOGO";
    public const string SHOW_CONNECT_FACEBOOK = "SHOW_CONNECT_FACEBOOK";
    public const string HIDE_CONNECT_FACEBOOK = "HIDE_CONNECT_FACEBOOK";
    public const string SHOW_CONNECT_GAMECENTER = "SHOW_CONNECT_GAMECENTER"; 
    public const string HIDE_CONNECT_GAMECENTER = "HIDE_CONNECT_GAMECENTER"; 
    public const string PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL = "PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL";
}
