/// <summary>
/// Notification names handled by QQZoneMediator; each value equals its constant's name, and each
/// SHOW and HIDE pair opens and recycles one of three panels.
/// </summary>
public class QQZoneNotes
{
    public const string SHOW_DAILY_GIFT_PANEL = "SHOW_DAILY_GIFT_PANEL";
    public const string HIDE_DAILY_GIFT_PANEL = "HIDE_DAILY_GIFT_PANEL";
    public const string SHOW_NOBLE_RIGHTS_PANEL = "SHOW_NOBLE_RIGHTS_PANEL";
    public const string HIDE_NOBLE_RIGHTS_PANEL = "HIDE_NOBLE_RIGHTS_PANEL";
    public const string SHOW_NOVICE_GIFT_PANEL = "SHOW_NOVICE_GIFT_PANEL";
    public const string HIDE_NOVICE_GIFT_PANEL = "HIDE_NOVICE_GIFT_PANEL";
}
