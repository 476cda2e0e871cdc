using UnityEngine;

// The window to name a new guild (GUI_GuildCreatePanel). The guild entry panel wires the create button and reads
// the name; close hands the window back to it (GuildEnterPanel.CloseCreatGuild), or recycles it when that is gone.
public class GuildCreatPanel : Panel
{
    private Layout_GuildCreatPanel _mLayout;

    private Layout_GuildCreatPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_GuildCreatPanel>();
            return _mLayout;
        }
    }

    public UIButton closeBtn { get { return _layout.closeBtn; } }
    public UIButton createGuildBtn { get { return _layout.createGuildBtn; } }
    public UILabel nameLabel { get { return _layout.nameLabel; } }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickClose;
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickOk();
        GuildEnterPanel enter = UIUtil.GetPanel<GuildEnterPanel>();
        if (enter != null) enter.CloseCreatGuild();
        else Pool.Recycle(gameObject);
    }
}
