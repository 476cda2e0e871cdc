/*
 * Exposes the icon and equipment value from its layout component, which is looked up once and
 * cached, and sets a fixed sprite name on the icon when equipmentInfo is called.
 */
using UnityEngine;

public class GuildEquipmentItem : MonoBehaviour
{

    private Layout_GuildEquipmentItem _mLayout;
    private Layout_GuildEquipmentItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildEquipmentItem>();
            }
            return _mLayout;
        }
    }

    public UISprite icon { get { return _layout.icon; } }
    public int equipment { get { return _layout.equipment; } }

    public void equipmentInfo(long equipmentId)
    {
        icon.spriteName = "80002";
    }

}
