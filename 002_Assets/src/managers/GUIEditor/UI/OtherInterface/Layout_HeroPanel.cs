/*
 * Hero list panel layout with two AsynPhalanx lists in a scroll view and four filter buttons, each
 * paired with a sprite. It also holds a separator, an offset, a hover color and outline sprite
 * settings.
 */
using UnityEngine;

public class Layout_HeroPanel : Layout_Panel {
    public AsynPhalanx getPhalanx;
    public AsynPhalanx getUnPhalanx;
    public UIButton btnClose;
    public UIButton btnWebClose;

    public UIScrollView uiScrollView;
	
	public UIButton btnAll;
	public UIButton btnFront;
	public UIButton btnMiddle;
	public UIButton btnBack;
	
	public UISprite imgAll;
	public UISprite imgFront;
	public UISprite imgMiddle;
	public UISprite imgBack;
	public UISprite imgSeparate;
	
	public GameObject objSeparate;

    public int offset;
	public Color hoverColor;
    public string outlineSprite;
    public int outlineOffsetWidth;
}
