/*
 * PVP player info references: an icon sprite and its atlas, rank, power, name, level and win
 * labels, and a phalanx.
 */
using UnityEngine;

public class Layout_PVPPlayerInfoPanel : Layout_Panel
{
    public UISprite pngPlayerIcon;
    public UIAtlas uiAtlas;
    public UILabel txtPVPRank;
    public UILabel txtAllHeroPower;
    public UILabel txtName;
    public UILabel txtLevel;
    public UILabel txtWinCount;
    public Phalanx phalanx; //方阵
}
