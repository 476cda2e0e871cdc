/*
 * Holds an icon sprite and a foreground sprite reference; nothing else.
 */
using UnityEngine;

public class Layout_EquipmentItemSlot : MonoBehaviour {
	public UISprite imgIcon;
    public UISprite foreGround;
}
