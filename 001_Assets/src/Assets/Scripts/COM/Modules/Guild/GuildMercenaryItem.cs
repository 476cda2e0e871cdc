/*
 * Exposes a layout component's level label and icon, and keeps a location taken from data pushed
 * in through mercenaryInfo.
 */
using UnityEngine;

public class GuildMercenaryItem : MonoBehaviour{
    Layout_GuildMercenaryItem _mLayout;
    Layout_GuildMercenaryItem _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_GuildMercenaryItem>(); } return _mLayout; } }
    int location;

	public UILabel level
    {
        get
        {
            return _layout.level;
        }
    }

    public UISprite icon
    {
        get
        {
            return _layout.icon;
        }
    }

    /// <summary>
    /// data needs at least four entries: index 2 is shown as the level and index 3 is kept as
    /// Location.
    /// </summary>
    public void mercenaryInfo(int[] data)
    {
        level.text = data[2].ToString();
        location = data[3];
    }

    public int Location
    {
        get
        {
            return location;
        }
    }
}
