/*
 * Alert layout with PhalanxTeam content, a middle position and three parts, plus speed and uptime
 * floats.
 */
using UnityEngine;

public class Layout_WebAlertPanel : Layout_Panel 
{
    public PhalanxTeam content;
    public Vector3 contentMiddlePosition;

    public GameObject goUpper;
    public GameObject goMiddle;
    public GameObject goLower;

    public float speed;

    public float uptime;
}
