/*
 * Extends Layout_Panel with one serialized reference, btnLogin.
 */
using UnityEngine;

public class Layout_WebLoginPanel : Layout_Panel
{
    public UIButton btnLogin;
}
