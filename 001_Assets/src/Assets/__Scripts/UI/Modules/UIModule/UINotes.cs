/*
 * Names of the notes UIMediator listens for.
 */
using UnityEngine;

public class UINotes
{
    public const string SHOW_OFFLINE = "SHOW_OFFLINE";
    public const string SHOW_PSD_SEND = "SHOW_PSD_SEND";
    public const string SHOW_ALERT = "SHOW_ALERT";
}
