/*
 * Names of the notifications the notices mediator handles. The panel and its dots send some of
 * them.
 */
using UnityEngine;

public class NoticesNotes {

    public const string UPDATE_NOTICES = "UPDATE_INNER_NOTICES";
    public const string SHOW_NOTICES_PANEL = "SHOW_INNER_NOTICES";
    public const string HIDE_NOTICES_PANEL = "HIDE_INNER_NOTICES";
    public const string PRE_NOTICES = "PRE_NOTICES";
    public const string SHOW_NOTICES_PANEL_FORCE = "SHOW_NOTICES_PANEL_FORCE";
}
