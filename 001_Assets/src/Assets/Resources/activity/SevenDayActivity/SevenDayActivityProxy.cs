/*
 * Shared seven-day state: SevenGotoCmd writes startType, SevenExitPanel reopens the panel while
 * isStart is 1, and SetIsStart resets isStart to 0.
 */
using UnityEngine;
using PureMVC.Patterns;

public class SevenDayActivityProxy : Proxy {
    public static new string NAME = "SevenDayActivityProxy";
    public SevenGotoCmd.Type startType;
    public int isStart = 0;
    public int currentDayType = 0;
    public int currentActivityType = 0;

    public SevenDayActivityProxy() : base(NAME)
    {}

    public void SetIsStart()
    {
        isStart = 0;
    }
}
