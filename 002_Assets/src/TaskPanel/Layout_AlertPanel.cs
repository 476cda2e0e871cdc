/*
 * Alert dialog: a PhalanxTeam content area, an OK button, a message label, three background
 * sprites, a middle position, and upper, middle and lower parts.
 */
using UnityEngine;

public class Layout_AlertPanel : Layout_Panel 
{
    public PhalanxTeam content;
    public UIButton OkBtn;
    public UILabel showingMessage;

    public UISprite backgroundSprite;
    public UISprite borderSprite;
    public UISprite midBackgroundSprite;

    public Vector3 contentMiddlePosition;

    public GameObject goUpper;
    public GameObject goMiddle;
    public GameObject goLower;
}
