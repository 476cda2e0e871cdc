/*
 * Panel with one description label and one icon sprite.
 */
using UnityEngine;

public class Layout_OpenLimitFunctionPanel : Layout_Panel
{
    public UILabel txtDes;
    public UISprite imgIcon;
}
