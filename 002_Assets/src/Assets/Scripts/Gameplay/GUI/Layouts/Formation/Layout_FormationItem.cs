/*
 * Holds a dark colour, HP and MP bar sprites, dead and busy labels, a state object and marker
 * sprites.
 */
using UnityEngine;

public class Layout_FormationItem : MonoBehaviour {
    public Color darkColor;
    public UISprite imgHP;
    public UISprite imgMP;
    public UILabel txtDead;
    
    public GameObject barState;
    public UISprite imgChcker;
    public UISprite imgTeamNum;

    public UILabel txtBusy; // 掠夺繁忙
}
