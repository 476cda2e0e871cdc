/*
 * User row references: platform logo, user name, the frmae sprite and an other-account label.
 */
using UnityEngine;

public class Layout_UserItemInfo : Layout_Panel
{
    public UISprite platformLogo;
    public UILabel userName;
    public UISprite frmae;
    public UILabel otherAccount;
}
