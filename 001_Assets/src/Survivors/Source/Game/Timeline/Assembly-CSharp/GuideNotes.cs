/// <summary>
/// Notification names GuideMediator listens for to show, hide or finish tutorials.
/// </summary>
public class GuideNotes
{
    public const string SHOW_TOTURIAL = "SHOW_TOTURIAL";
    public const string HIDE_TOTURIAL = "HIDE_TOTURIAL";
    public const string OVER_TOTURIAL = "OVER_TOTURIAL";
    public const string OVER_TOTURIAL_NOTREMOVE = "OVER_TOTURIAL_NOTREMOVE";
}
