/*
 * String names of the seven-day activity's notifications; each value equals its constant's name,
 * so literal strings sent elsewhere, such as "SHOW_SEVENDAY_ACTIVITY_PANEL", still match.
 */
using UnityEngine;

public class SevenDayActivityNotes { 
    public const string SHOW_SEVENDAY_ACTIVITY_PANEL = "SHOW_SEVENDAY_ACTIVITY_PANEL";
    public const string HIDE_SEVENDAY_ACTIVITY_PANEL = "HIDE_SEVENDAY_ACTIVITY_PANEL";
    public const string UPDATE_SEVEN_ACTIVITY_PANEL = "UPDATE_SEVEN_ACTIVITY_PANEL";
    public const string SEVEN_TASK_GOTO = "SEVEN_TASK_GOTO";
    public const string SEVEN_VIEW_TO_CHAT = "SEVEN_VIEW_TO_CHAT";
    public const string SEVEN_HIDE_TARGET_PANEL = "SEVEN_HIDE_TARGET_PANEL";

}
