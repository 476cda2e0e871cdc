/*
 * Icon picker: a close button, a drag content root, default icon sprites and a phalanx.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_PlayerMotifyIconPanel : Layout_Panel {

    public UIButton btnClose;
    public GameObject dragcontent;
    public List<UISprite> defaultIcons;
    public Phalanx phalanx;
}
