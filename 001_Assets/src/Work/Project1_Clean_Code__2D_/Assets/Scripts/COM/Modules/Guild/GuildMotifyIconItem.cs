/*
 * Icon entry in the guild icon picker. Setting data shows the goods icon. A click copies that icon
 * string into the proxy's tempSettingData and then sends notifications to hide the picker and
 * refresh the guild settings.
 */
using UnityEngine;
using PureMVC.Patterns;

public class GuildMotifyIconItem: MonoBehaviour, IAsynPhalanxItem<GoodsEntity>
{
    private UISprite _imgFrame;
    private UISprite _imgIcon;

    GuildProxy _proxy;
    GoodsEntity _data;

    void Awake()
    {
        _InitReference();
    }

    void _InitReference()
    {
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgFrame", true);
        _imgIcon = GetComponent<UISprite>();
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnIconClick;
        _proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
    }

    void _OnIconClick(GameObject go)
    {
        // Depends on data having been set; the icon string, not the goods id, is what gets stored.
        _proxy.tempSettingData.guildIcon = this.data.icon;
        Facade.Instance.SendNotification("HIDE_MOTIFY_ICON");
        Facade.Instance.SendNotification("UPDATE_GUILD_SETTINGS");
    }

    void _UpdateContent(GoodsEntity data)
    {
        _imgIcon.spriteName = data.icon;
    }

    void Destroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnIconClick;
    }

    public GoodsEntity data
    {
        get { return _data; }
        set 
        {
            // The icon is redrawn on every non-null assignment, even when the same entry is
            // assigned again.
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
            {
                _UpdateContent(_data);
            }
        }
    }
}
