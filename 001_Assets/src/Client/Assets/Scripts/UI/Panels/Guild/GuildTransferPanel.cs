/*
 * Lists guild members for an ownership transfer. On init it subscribes to GuildManager's
 * GUILD_UPDATE_MEMBERS event, wires the close button and requests the member list by guild id.
 * Each update rebuilds the rows from GuildManager.MemberData, and _Dispose removes both the
 * listener and the button handler.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class GuildTransferPanel : Panel
{
    private Layout_GuildTransferPanel _mLayout;

    private Layout_GuildTransferPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildTransferPanel>();
            }
            return _mLayout;
        }
    }

    public UILabel title { get { return _layout.title; } }

    public UIButton closeBtn { get { return _layout.closeBtn; } }

    public Phalanx content { get { return _layout.content; } }

    protected override void _Init()
    {
        // Added before the request below is sent, so a member update raised in answer to it
        // reaches this panel.
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember, false, false);

        _AddButtonEvents();

        _RequestMemberList();
    }

    protected override void _Dispose()
    {
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember);

        _RemoveButtonEvents();
    }

    private void _OnClosePanel(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    private void OnUpdateMember(params object[] args)
    {
        Log.Debug("Update member");
        // Sizes the grid from the member count, then fills row i with MemberData[i]; the loop runs
        // over the grid's item count, not the member list.
        content.Reset(GuildManager.instance.MemberData.Count, 1, GuildManager.instance.MemberData.Count + 1);
        Log.Debug("Member Count: " + GuildManager.instance.MemberData.Count);
        for (int i = 0; i < content.items.Count; i++)
        {
            GuildOwnerTransferItem RankItem = content.Get(i).GetComponent<GuildOwnerTransferItem>();
            Get_guild_memberDown member = GuildManager.instance.MemberData[i];
            RankItem.MemberInfo(member, 2);
        }
    }

    private void _RequestMemberList()
    {
        Facade.Instance.SendNotification("GUILD_MEMEBERS", GuildManager.instance.GuildData.guild_id);
    }


    private void _AddButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClosePanel;
    }

    private void _RemoveButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClosePanel;
    }
}
