/*
 * Holds foreground, icon, part and selecting-icon sprites for one slot.
 */
using UnityEngine;

public class Layout_ForgingChainSlot : MonoBehaviour
{
    public UISprite spriteForeground;
    public UISprite spriteIcon;
    public UISprite spritePart;
    public UISprite spriteSelectingIcon;
}
