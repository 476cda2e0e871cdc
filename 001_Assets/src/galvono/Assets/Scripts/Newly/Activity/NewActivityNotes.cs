/*
 * Notification names shared by the activity module, mediator and command; each constant's value
 * equals its name.
 */
using UnityEngine;

public class NewActivityNotes
{
    public const string SHOW_NEW_ACTIVITY_PANEL = "SHOW_NEW_ACTIVITY_PANEL";
    public const string HIDE_NEW_ACTIVITY_PANEL = "HIDE_NEW_ACTIVITY_PANEL";
    public const string UPDATE_NEW_ACTIVITY_PANEL = "UPDATE_NEW_ACTIVITY_PANEL";

    public const string GET_NEW_ACTIVITY_LIST = "GET_NEW_ACTIVITY_LIST";

    public const string CLAIM_REWARDS = "CLAIM_REWARDS";

}
