/*
 * Item layout with an icon, an effect object and a per-item HasQteSkill flag.
 */
using UnityEngine;

public class Layout_LostQteItem : MonoBehaviour {
    public UISprite QteIcon;
    public GameObject QteFX;
    public bool HasQteSkill;
}
