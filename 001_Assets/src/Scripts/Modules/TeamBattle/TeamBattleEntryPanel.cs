/*
 * Builds the guild team-battle entry list and handles its close, help and records buttons.
 * `UpdateContent` takes every chapter config of the team copy type in config order and pairs each
 * with the guild's server record by chapter id. It marks a chapter as openable only if it is the
 * first one or the one before it has a record flagged as passed. The resulting row data is handed
 * to the asynchronous phalanx, which creates `TeamBattleEntryItem` rows from it. The guild proxy
 * is fetched from the PureMVC facade when the panel object is created.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class TeamBattleEntryPanel : Panel {

    GuildProxy proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;

    Layout_TeamBattleEntryPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_TeamBattleEntryPanel>(); 
            }
            return _mLayout;
        }
    }
    Layout_TeamBattleEntryPanel _mLayout;

    public UIButton btnClose { get { return _layout.btnClose; } }
    public UIButton btnHelp { get { return _layout.btnHelp; } }
    public UIButton btnRecords { get { return _layout.btnRecords; } }
    public AsynPhalanx phxTeamBattles { get { return _layout.phxTeamBattles; } }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick += _OnClickHelp;
        Pool.GetComponent<UIEventListener>(btnRecords).onClick += _OnClickRecords;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick -= _OnClickHelp;
        Pool.GetComponent<UIEventListener>(btnRecords).onClick -= _OnClickRecords;
    }

    void _OnClickClose(GameObject go)
    {
        Audio.PlayClickOk();
        // Closing goes through a facade notification instead of recycling the panel directly.
        Facade.Instance.SendNotification("HIDE_TEAM_BATTLE_ENTRY_PANEL");
    }

    void _OnClickHelp(GameObject go)
    {
        Audio.PlayClickOk();
        Pool.GetUI<RulePanel>("GUI_RulePanel").UpdateContent(OTManager.Get("gui_GMV_team_copy"), OTManager.Get("team_copy_rule"));
    }

    void _OnClickRecords(GameObject go)
    {
        Audio.PlayClickOk();
        ProtocolManager.instance.SendMessage(30210, null);
    }

    public void UpdateContent()
    {
        // `FindAll` keeps the config list order, and the openability chain below depends on that
        // order.
        List<Config.BookChapter> chapters = BookManager.instance.chapter.FindAll(it=>it.type == DotaType.TeamCopy);
        if (chapters != null)
        {
            NetProtocol.GetTeamCopyDataDown[] teamCopyDatas = proxy.teamCopyData;
            TeamBattleEntryItemData[] datas = new TeamBattleEntryItemData[chapters.Count];
            for (int i = 0; i < datas.Length; i++)
            {
                datas[i] = new TeamBattleEntryItemData();
                datas[i].chapterId = chapters[i].chapter.tplID;
                // Chapters the guild has never opened find no record and keep `teamCopyData` null,
                // which the row shows as not open.
                datas[i].teamCopyData = Array.Find(teamCopyDatas, it => it.chapterId == datas[i].chapterId);
                if (i == 0)
                {
                    datas[i].canOpen = true;
                }else
                {
                    // Openability follows the previous chapter: if A is passed and B has a record
                    // that is not passed, B may be opened but C may not.
                    datas[i].canOpen = datas[i - 1].teamCopyData != null && datas[i - 1].teamCopyData.isPassed == 1;
                }
            }
            phxTeamBattles.Build<TeamBattleEntryItem, TeamBattleEntryItemData>(datas.Length, 1, datas);
        }
    }
}
