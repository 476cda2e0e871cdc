/*
 * Panel listing the guild's fight records. _Init wires the close button and asks for the records
 * with the "FIGHT_STATISTICS" notification. UpdateContent sorts the received records newest first
 * and builds one list row per record. Setting parent turns off the parent's buff effects. _Dispose
 * turns them back on and clears both the parent's link to this panel and this panel's link to the
 * parent.
 */
using UnityEngine;
using System;
using NetProtocol;
using elsabex;
using PureMVC.Patterns;
using Basic.Managers;

public class GuildFightStatisticsPanel : Panel
{
    Layout_GuildFightStatisticsPanel _mLayout;
    Layout_GuildFightStatisticsPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildFightStatisticsPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton closeBtn { get { return _layout.closeBtn; } }
    public AsynPhalanx content { get { return _layout.content; } }

    private GuildFightPanel _parent = null;
    public GuildFightPanel parent
    {
        get
        {
            return _parent;
        }
        set
        {
            _parent = value;
            // The setter calls the new value directly, so parent must not be set to null.
            _parent.DeActivateBuffEffects();
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += OnClosePanel;

        Facade.Instance.SendNotification("FIGHT_STATISTICS");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick -= OnClosePanel;
        if (_parent != null)
        {
            _parent.ActivateBuffEffects();
            _parent.statisticPanel = null;
            _parent = null;
        }
    }

    public void UpdateContent(Guild_fight_statistics[] data)
    {
        //时间降序
        Array.Sort(data, (a, b) =>
        {
            // Comparing negated timestamps reverses the order: for 5 and 9, -9 sorts before -5, so
            // the record at 9 comes first. The caller's array is sorted in place.
            return (-a.video_time_stamp).CompareTo(-b.video_time_stamp);
        });
        content.Build<GuildFightStatisticsItem, Guild_fight_statistics>((int)data.Length, 1, data);
    }

    void OnClosePanel(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }
}
