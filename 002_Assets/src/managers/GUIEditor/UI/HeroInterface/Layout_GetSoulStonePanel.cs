/*
 * Soul stone panel layout with two separately assigned button fields, btnClose and close.
 */
using UnityEngine;

public class Layout_GetSoulStonePanel : Layout_Panel
{
    public Phalanx phalanx;
    public UIButton btnClose;

    public UILabel txtHeroName;
    public UILabel txtSoulStoneNum;
    public UISprite pngHero;
    public UISprite pngGrade;
    public UILabel show;
    public UIButton close;
}
