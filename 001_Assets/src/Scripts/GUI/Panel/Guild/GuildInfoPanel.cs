/*
 * A popup panel that shows one guild's details. _PreStart marks it as a masked popup. _Init caches
 * the child labels and sprites by name and makes a click on the mask close the panel, and _Dispose
 * removes that handler. UpdateContent then fills the cached labels from a Get_guildDown reply, or
 * closes the panel when the reply is null.
 */
using UnityEngine;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;

public class GuildInfoPanel : Panel
{

    UILabel _txtGuildId;

    UILabel _txtName;

    UILabel _txtRank;

    UILabel _txtBoss;

    UILabel _txtPeople;

    UILabel _txtRankValue;

    UILabel _txtBossValue;

    UILabel _txtPeopleValue;

    UILabel _txtNotice;

    UILabel _txtNoticeValue;

    UISprite _imgPlayerIcon;

    UISprite _imgPlayerIcon_Frame;

    protected override void _PreStart()
    {
        // These flags are set before _Init runs, and _Init attaches the close handler to the mask
        // that hasMask asks for.
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        // Closing means returning the object to the pool. _Dispose removes this same handler, so a
        // reused panel does not gain a second subscription.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnExitPanel;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnExitPanel;
    }

    void _OnExitPanel(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    void _InitReference()
    {
        // Passing true includes inactive children, so labels that are hidden at init time are
        // still found by their GameObject name.
        UILabel[] labels = GetComponentsInChildren<UILabel>(true);
        _txtGuildId = UIUtil.GetComponentByName<UILabel>(labels, "txtGuildId");
        _txtName = UIUtil.GetComponentByName<UILabel>(labels, "txtName");
        _txtRank = UIUtil.GetComponentByName<UILabel>(labels, "txtRank");
        _txtBoss = UIUtil.GetComponentByName<UILabel>(labels, "txtBoss");
        _txtPeople = UIUtil.GetComponentByName<UILabel>(labels, "txtPeople");
        _txtRankValue = UIUtil.GetComponentByName<UILabel>(labels, "txtRankValue");
        _txtBossValue = UIUtil.GetComponentByName<UILabel>(labels, "txtBossValue");
        _txtPeopleValue = UIUtil.GetComponentByName<UILabel>(labels, "txtPeopleValue");
        _txtNotice = UIUtil.GetComponentByName<UILabel>(labels, "txtNotice");
        _txtNoticeValue = UIUtil.GetComponentByName<UILabel>(labels, "txtNoticeValue");
        UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
        _imgPlayerIcon = UIUtil.GetComponentByName<UISprite>(sprites, "imgPlayerIcon");
        _imgPlayerIcon_Frame = UIUtil.GetComponentByName<UISprite>(sprites, "imgPlayerIcon_Frame");
    }

    public void UpdateContent(Get_guildDown data)
    {
        // A null reply closes the panel instead of leaving it open with old values.
        if (data == null)
        {
            Pool.Recycle(gameObject);
            return;
        }
        _txtGuildId.text = "ID: " + data.guild_id.ToString();
        _txtName.text = data.guild_name;
        _txtRankValue.text = data.rank.ToString();
        _txtBossValue.text = data.boos;
        _txtPeopleValue.text = data.member_count.ToString();
        _txtNoticeValue.text = data.notice;
        _imgPlayerIcon.spriteName = data.icon;
        // The frame id is looked up as a goods entry, and that entry's icon becomes the frame
        // sprite name. When no entry is found, the frame is cleared to an empty sprite name.
        GoodsEntity entity1 = ItemManager.instance.GetGoodsEntity(data.frameId);
        _imgPlayerIcon_Frame.spriteName = entity1 == null ? string.Empty : entity1.icon;
    }
}
