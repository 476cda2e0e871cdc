/*
 * Tab item layout holding one icon sprite.
 */
using UnityEngine;

public class Layout_SmallTabItem : MonoBehaviour {
    public UISprite m_SpIcon;
}
