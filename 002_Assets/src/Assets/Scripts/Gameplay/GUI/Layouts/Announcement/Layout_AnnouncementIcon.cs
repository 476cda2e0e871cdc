/*
 * Exposes a single sprite reference for the Inspector; no behaviour.
 */
using UnityEngine;

public class Layout_AnnouncementIcon : MonoBehaviour {
    public UISprite icon;
}
