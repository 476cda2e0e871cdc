/*
 * Player row layout with an icon sprite, name, power, level and rank labels, and a challenge
 * button.
 */
using UnityEngine;

public class Layout_PVPPlayerInfoItem : MonoBehaviour {

    public UISprite playerIcon;
    public UILabel txtplayerName;
    public UILabel txtplayerFightPower;
    public UILabel txtplayerLevel;
    public UILabel txtplayerRank;
    public UIButton challengeBtn;
    
}
