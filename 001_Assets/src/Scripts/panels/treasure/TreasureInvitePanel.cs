/*
 * Popup for choosing which guild members a treasure invite goes to. Each member is shown as an
 * InviteMemberItem row in an AsynPhalanx grid, built when GuildManager raises
 * GUILD_UPDATE_MEMBERS. The shown count is a local counter moved by SELECT_OR_NOT events and reset
 * by the all and clear buttons. Row selections are written to the shared
 * TreasureManager.Instance.inviteMemberList only on confirm, which then raises CONFIRM_SELECT for
 * TreasureInviteAlert and hides the panel; closing leaves the list as it was.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic;
using NetProtocol;
using Basic.Managers;
using PureMVC.Patterns;

public class TreasureInvitePanel : Panel
{
    //已经被邀请的成员数量
    private UILabel   _txtInviteNum;
    //全选
    private UIButton  _btnAll;
    //清空
    private UIButton  _btnClear;
    //确定
    private UIButton  _btnComfirm;
    //关闭
    private UIButton  _btnClose;
    /// <summary>
    /// Grid found under DragPanel/Container that holds one InviteMemberItem per guild member.
    /// </summary>
    private AsynPhalanx _phalax;

    //选择的人数
    private int _selectNumber;

    public TreasureInvitePanel()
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
    }

    private void _InitReference()
    {
        _txtInviteNum = UIUtil.GetChildByName<UILabel>(gameObject, "txtInviteNum");
        _btnAll = UIUtil.GetChildByName<UIButton>(gameObject, "btnAll");
        _btnClear = UIUtil.GetChildByName<UIButton>(gameObject, "btnClear");
        _btnComfirm = UIUtil.GetChildByName<UIButton>(gameObject, "btnComfirm");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _phalax = gameObject.transform.FindChild("DragPanel").FindChild("Container").GetComponent<AsynPhalanx>();
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnAll).onClick += new UIEventListener.VoidDelegate(_OnClickBtnAll);
        Pool.GetComponent<UIEventListener>(_btnClear).onClick += new UIEventListener.VoidDelegate(_OnClickBtnClear);
        Pool.GetComponent<UIEventListener>(_btnComfirm).onClick += new UIEventListener.VoidDelegate(_OnClickBtnComfirm);
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += new UIEventListener.VoidDelegate(_OnClickBtnClose);
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickBtnClose;

        // Both event listeners are removed in _Dispose.
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember);
        EventManager.instance.AddEventListener(TreasureManager.Instance, TreasureManager.SELECT_OR_NOT, SelectOrNotMember);
    }

    /// <summary>
    /// Moves the counter by one for each SELECT_OR_NOT event: args[0] is true for a select and
    /// false for a deselect, so a shown 5 becomes 4 after a deselect.
    /// </summary>
    private void SelectOrNotMember(params object[] args)
    {
        bool select = (bool) args[0];
        if (select)
        {
            _selectNumber++;
        }else
        {
            _selectNumber--;
        }

        _txtInviteNum.text = _selectNumber.ToString();
    }

    /// <summary>
    /// Builds the rows from the latest guild member data. An empty shared list is first filled with
    /// every member id, so the panel opens with everyone counted, matching the alert's meaning of
    /// an empty list. The counter is then the list's size: 8 members and an empty list give 8,
    /// while a list of 3 kept from an earlier confirm gives 3.
    /// </summary>
    private void OnUpdateMember(params object[] args)
    {
        bool isEmpty = TreasureManager.Instance.inviteMemberList.Count <= 0;

        List<Get_guild_memberDown> allMemberData = GuildManager.instance.MemberData;

        if (isEmpty && allMemberData != null &&
            allMemberData.Count > 0)
        {
            foreach (var memberData in GuildManager.instance.MemberData)
            {
                TreasureManager.Instance.inviteMemberList.Add(memberData.player_id);
            }
        }

        _selectNumber = TreasureManager.Instance.inviteMemberList.Count;
        _txtInviteNum.text = _selectNumber.ToString();
        // Builds one item per member from the member array.
        _phalax.Build<InviteMemberItem, Get_guild_memberDown>(allMemberData.Count, 1, allMemberData.ToArray());
    }

    /// <summary>
    /// Sets the counter to the full member count and dispatches SELECT_MEMBER_OPERATE with true;
    /// the shared list is not touched until confirm.
    /// </summary>
    private void _OnClickBtnAll(GameObject go)
    {
        _selectNumber = GuildManager.instance.MemberData.Count;
        _txtInviteNum.text = _selectNumber.ToString();
        EventManager.instance.DispatchEvent(TreasureManager.Instance, TreasureManager.SELECT_MEMBER_OPERATE, true);
    }

    /// <summary>
    /// Same as select all, but with a counter of zero and false.
    /// </summary>
    private void _OnClickBtnClear(GameObject go)
    {
        _selectNumber = 0;
        _txtInviteNum.text = _selectNumber.ToString();
        EventManager.instance.DispatchEvent(TreasureManager.Instance, TreasureManager.SELECT_MEMBER_OPERATE, false);
    }

    /// <summary>
    /// Rejects a zero counter with a hint. Otherwise it syncs the shared list with each row:
    /// selected ids are added if absent and unselected ids are removed, so this pass adds no
    /// duplicates, and ids without a row stay as they were.
    /// </summary>
    private void _OnClickBtnComfirm(GameObject go)
    {
        if (_selectNumber <= 0)
        {
            Hint.Show(OTManager.Get("gui_treasure_selectobj"));
            return;
        }

        for (int i = 0; i < _phalax.items.Count; i++)
        {
            var item = _phalax.items[i];
            var inviteItem = item.GetComponent<InviteMemberItem>();
            if (inviteItem.IsSelect())
            {
                if (TreasureManager.Instance.inviteMemberList.Contains(inviteItem.data.player_id) == false)
                {
                    TreasureManager.Instance.inviteMemberList.Add(inviteItem.data.player_id);
                }
            }else
            {
                if (TreasureManager.Instance.inviteMemberList.Contains(inviteItem.data.player_id))
                {
                    TreasureManager.Instance.inviteMemberList.Remove(inviteItem.data.player_id);
                }
            }
        }

        // Raised before hiding, so TreasureInviteAlert redraws its summary from the updated list.
        EventManager.instance.DispatchEvent(TreasureManager.Instance, TreasureManager.CONFIRM_SELECT);
        Facade.Instance.SendNotification("HIDE_TREASURE_INVITEPANEL");
    }

    /// <summary>
    /// Hides the panel without writing the row selections to the shared list.
    /// </summary>
    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TREASURE_INVITEPANEL");
    }

    /// <summary>
    /// Undoes every subscription made in _InitListener.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnAll).onClick -= new UIEventListener.VoidDelegate(_OnClickBtnAll);
        Pool.GetComponent<UIEventListener>(_btnClear).onClick -= new UIEventListener.VoidDelegate(_OnClickBtnClear);
        Pool.GetComponent<UIEventListener>(_btnComfirm).onClick -= new UIEventListener.VoidDelegate(_OnClickBtnComfirm);
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= new UIEventListener.VoidDelegate(_OnClickBtnClose);
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickBtnClose;

        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember);
        EventManager.instance.RemoveEventListener(TreasureManager.Instance, TreasureManager.SELECT_OR_NOT, SelectOrNotMember);
    }
}
