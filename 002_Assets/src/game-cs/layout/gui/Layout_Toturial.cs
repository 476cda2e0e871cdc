/*
 * Tutorial layout that adds type, nextType and two UIAnchor references.
 */
using UnityEngine;

public class Layout_Toturial : Layout_BaseToturial
{
    public ToturialType type;
    public ToturialType nextType;

    public UIAnchor anchorHand;
    public UIAnchor anchorCircle;

}
