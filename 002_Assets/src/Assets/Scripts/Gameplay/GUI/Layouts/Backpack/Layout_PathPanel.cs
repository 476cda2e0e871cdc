/*
 * Holds a list container, a back button, and name, icon and sum widgets.
 */
using UnityEngine;

public class Layout_PathPanel : Layout_Panel {
    public Phalanx item;
	public UIButton backBtn;
	public UILabel name;
	public UISprite icon;
	public UILabel sum;
}
