/*
 * Popup for summoning guild members to a treasure mine fight: it shows the mine name and a summary
 * of who will be invited, and on confirm it sends a chat message to those players. The invite list
 * lives in TreasureManager.Instance.inviteMemberList, shared with TreasureInvitePanel. This popup
 * empties that list on init, the change button opens the panel that edits it, and the panel's
 * CONFIRM_SELECT event makes this popup redraw its summary. UpdatePanel must be called with the
 * mine before confirm, because the message text and the fight id come from the fields it sets.
 */
using UnityEngine;
using Basic;
using System.Collections.Generic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// 点击召集好友弹出框
/// </summary>
public class TreasureInviteAlert : Panel
{
    //矿石名字
    private UILabel   _txtTreaseName;
    //成员入队的名单
    private UILabel   _txtMember;               
    private UIButton  _btnCancel;
    private UIButton  _btnConfirm;
    private UIButton  _btnChange;
    private UIInput _input;
    //选择矿石的信息
    private MineTplItem _mineTplItem;

    //当前矿点数据
    private MineData _mineData;

    public TreasureInviteAlert()
    {

    }

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();

        // Each opening starts with an empty shared invite list, which the confirm handler reads as
        // "invite every guild member".
        TreasureManager.Instance.inviteMemberList.Clear();

        //召集好友宝藏战斗
        ProtocolManager.instance.SendMessage(30013, new Get_guild_memberUp() { guild_id = GuildManager.instance.oneselfData.guildId });
        
    }

    private void _InitReference()
    {
        _txtTreaseName = UIUtil.GetChildByName<UILabel>(gameObject, "txtTreaseName");      
        _txtMember = UIUtil.GetChildByName<UILabel>(gameObject, "txtMember");
        _btnCancel = UIUtil.GetChildByName<UIButton>(gameObject, "btnCancel");
        _btnConfirm = UIUtil.GetChildByName<UIButton>(gameObject, "btnConfirm");
        _btnChange = UIUtil.GetChildByName<UIButton>(gameObject, "btnChange");
        _input = UIUtil.GetChildByName<UIInput>(gameObject, "Input");
		// The label starts at the all-guild text, matching the empty list that stands for
		// everyone.
		_txtMember.text = OTManager.Get ("gui_treasure_allGuild");
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnCancel).onClick += new UIEventListener.VoidDelegate(_OnClickBtnCancel);
        Pool.GetComponent<UIEventListener>(_btnConfirm).onClick += new UIEventListener.VoidDelegate(_OnClickBtnConfirm);
        Pool.GetComponent<UIEventListener>(_btnChange).onClick += new UIEventListener.VoidDelegate(_OnClickBtnChange);
        // Assigned with = rather than +=, so this replaces any handler already on the mask's
        // listener; _Dispose takes it off with -=.
        Pool.GetComponent<UIEventListener>(Mask).onClick = _OnClickBtnCancel;

        // Fired when the invite panel confirms its selection; removed again in _Dispose.
        EventManager.instance.AddEventListener(TreasureManager.Instance, TreasureManager.CONFIRM_SELECT, _ComfirmSelect);
    }

    /// <summary>
    /// Redraws the member summary from the shared list. When fewer than all members are chosen, it
    /// joins at most the first two names with no separator and adds "..." if more than one is
    /// chosen: ids A, B, C out of 10 members give "AB...", and one id gives only that name. An
    /// empty list against a non-empty guild gives an empty label. When the count reaches the member
    /// count, it shows the all-guild text.
    /// </summary>
    private void _ComfirmSelect(params object[] args)
    {
        List<long> playerIds = TreasureManager.Instance.inviteMemberList;
        if (playerIds.Count < GuildManager.instance.MemberData.Count)
        {
            string names = string.Empty;
            for (int i = 0; i < 2; i++)
            {
                if (i < playerIds.Count)
                {
                    names += GuildManager.instance.MemberInfo(playerIds[i]).player_name;
                }
            }

            if (playerIds.Count > 1)
            {
                names += "...";
            }
            _txtMember.text = names;
        }
        else
        {
            _txtMember.text = OTManager.Get ("gui_treasure_allGuild");
        }
    }
    /// <summary>
    /// Binds the popup to a mine by resolving its template from cfgId and showing its localized
    /// name; confirm reads both fields set here.
    /// </summary>
    public void UpdatePanel(MineData mineData)
    {
        _mineTplItem = TPLManager.instance.GetMineById(mineData.cfgId);
        _mineData = mineData;
        _txtTreaseName.text = OTManager.Get(_mineTplItem.name);
    }

    private void _OnClickBtnCancel(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TREASURE_INVITEALERT");
    }

    /// <summary>
    /// Sends the invite as chat protocol 28001 with type 4 and subtype 3, carrying the sender's
    /// name, level and icon, the mine id as fight id and the target player ids, then hides the
    /// popup.
    /// </summary>
    private void _OnClickBtnConfirm(GameObject go)
    {
        List<long> playerIds = TreasureManager.Instance.inviteMemberList;
        ChatProxy chatProxy = Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
        string content = _input.value;
        // The text is the mine's localized name, followed after two spaces by the player's input
        // when any was typed.
        if (string.IsNullOrEmpty(content))
        {
            content = OTManager.Get(_mineTplItem.name);
        }else
        {
            content = OTManager.Get(_mineTplItem.name) + "  " + content;
        }

        // An empty list means no one was picked, so every guild member id is added; this writes
        // into the shared list itself.
        if (playerIds.Count == 0 && GuildManager.instance.MemberData != null &&
            GuildManager.instance.MemberData.Count > 0)
        {
            foreach (var memberData in GuildManager.instance.MemberData)
            {
                playerIds.Add(memberData.player_id);
            }
        }
        
        ProtocolManager.instance.SendMessage(28001, new Send_msg_updateUp() { type = 4, subtype =3,  content = content, name = PlayerManager.me.playerName, level = PlayerManager.me.playerLevel, icon = PlayerManager.me.playerIcon, fightId = _mineData.id, playerList = playerIds.ToArray()});
        Facade.Instance.SendNotification("HIDE_TREASURE_INVITEALERT");
    }

    /// <summary>
    /// Opens the member picker and requests the guild member list again.
    /// </summary>
    private void _OnClickBtnChange(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_TREASURE_INVITEPANEL");
        ProtocolManager.instance.SendMessage(30013, new Get_guild_memberUp() { guild_id = GuildManager.instance.oneselfData.guildId });
    }

    /// <summary>
    /// Undoes each subscription made in _InitListener, including the CONFIRM_SELECT listener.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnCancel).onClick -= new UIEventListener.VoidDelegate(_OnClickBtnCancel);
        Pool.GetComponent<UIEventListener>(_btnConfirm).onClick -= new UIEventListener.VoidDelegate(_OnClickBtnConfirm);
        Pool.GetComponent<UIEventListener>(_btnChange).onClick -= new UIEventListener.VoidDelegate(_OnClickBtnChange);
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickBtnCancel;
        EventManager.instance.RemoveEventListener(TreasureManager.Instance, TreasureManager.CONFIRM_SELECT, _ComfirmSelect);
    }
}
