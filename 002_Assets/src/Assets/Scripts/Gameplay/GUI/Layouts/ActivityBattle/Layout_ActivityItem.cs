/*
 * Bundles three sprite references set in the Inspector; declares no methods.
 */
using UnityEngine;

public class Layout_ActivityItem : MonoBehaviour {   
    public UISprite pngIcon;
    public UISprite pngGrade;
    public UISprite pngPart;
}
