/*
 * Drives the formation screen. On register it opens the panel prefab that matches the proxy's
 * formation type, and on remove it recycles the panel and the floating hero icons. The icons, one
 * per hero in the proxy's team, live on a separate UIPanel drawn above the formation panel and sit
 * at the panel's animationLight slots. Notifications keep the icons in step with the team: single
 * additions and removals are animated, bulk changes rebind every icon in place, and a reset
 * recycles them all. Touch on the panel is disabled while an add or remove animation runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class FormationMediator : Mediator {
    public static string NAME = "FormationMediator";

    /// <summary>
    /// Fetched from the facade on each access, so it reflects the proxy that is currently
    /// registered.
    /// </summary>
    public FormationProxy proxy
    {
        get
        {
            return Facade.RetrieveProxy(FormationProxy.NAME) as FormationProxy;
        }
    }

    private FormationPanel _panel;

    /// <summary>
    /// The floating icons, kept in the same order as proxy.team so that index i matches
    /// animationLight[i]; null until SHOW_TEAMER arrives.
    /// </summary>
    private List<TeamerItem> _teamers;
    private UIPanel _teamerPanel;

    public FormationMediator() : base(NAME) { }

    public override void OnRegister()
    {
        _ShowPanel();
    }

    public override void OnRemove()
    {
        _HidePanel();
        _HideTeamers();
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> returnList = new List<string>();
        returnList.Add(FormationNotes.TEAM_FULL);
        returnList.Add(FormationNotes.TEAM_UPDATE);
        returnList.Add(FormationNotes.SHOW_TEAMER);
        returnList.Add(FormationNotes.TEAM_CHANGE);
        returnList.Add(FormationNotes.TEAM_RESET);
        returnList.Add(FormationNotes.UPDATE_MERCENARIES);
        returnList.Add(FormationNotes.TEAM_UPDATE_MERCENARIES);
        return returnList;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case FormationNotes.TEAM_FULL:
                _panel.TeamFull();
                break;
            case FormationNotes.TEAM_UPDATE:
                // The normal formation view is refreshed only while the mercenary view is not
                // shown, but the icons are updated either way.
                if (!_panel.isMercenaryPhalanx)
                {
                    _panel.UpdateContent();
                }
                _UpdateTeamers();
                break;
            case FormationNotes.SHOW_TEAMER:
                _ShowTeamers();
                break;
            case FormationNotes.TEAM_CHANGE:
                _ChangeTeamers();
                _panel.UpdateContent();
                break;
            case FormationNotes.TEAM_RESET:
                _ResetTeamers();
                _panel.UpdateContent();
                break;
            case FormationNotes.UPDATE_MERCENARIES:
                _panel.UpdateMercenaries();
                break;
            case FormationNotes.TEAM_UPDATE_MERCENARIES:
                // The mercenary counterpart of TEAM_UPDATE: the mercenary view is refreshed only
                // while it is the view being shown.
                if (_panel.isMercenaryPhalanx)
                {
                    _panel.UpdateMercenaries();
                }
                _UpdateTeamers();
                break;
            default:
                break;
        }
    }

    private void _ShowPanel()
    {
        // The formation type picks the prefab: guild attack and the two treasure types have their
        // own layouts, and every other type uses the default panel.
        if (proxy.type == FormationType.GuildAttack)
        {
            _panel = Pool.GetUI<FormationPanel>("GUI_GuildAttackFormationPanel");
        }
        else if (proxy.type == FormationType.Treasure || proxy.type == FormationType.TreasureFight)
        {
            _panel = Pool.GetUI<FormationPanel>("GUI_TreasureFormationPanel");
        }
        else
        {
            _panel = Pool.GetUI<FormationPanel>("GUI_FormationPanel");
        }
    }

    private void _HidePanel()
    {
        Pool.Recycle(_panel.gameObject);
        _panel = null;
    }

    #region Teamer
    /// <summary>
    /// 所有英雄拖到阵法的时候显示所有英雄的对象
    /// </summary>
    private void _ShowTeamers()
    {
        // A new UIPanel under the 2D UI layer holds the icons, so their depth can be set apart
        // from the formation panel's.
        _teamerPanel = new GameObject("TeamerPanel").AddComponent<UIPanel>();
        _teamerPanel.transform.parent = Scene.Instance.uiLayer2D;
        _teamerPanel.transform.localPosition = Vector3.zero;
        _teamerPanel.transform.localScale = Vector3.one;
        // The icon panel sits one depth above the formation panel, or six above when that panel is
        // not in Panel.allPanels.
        _teamerPanel.depth = _panel.AdjustPanelDepth() + 1;
        if (!Panel.allPanels.Contains(_panel))
        {
            _teamerPanel.depth = _teamerPanel.depth + 5;
        }

        var team = proxy.team;

        _teamers = new List<TeamerItem>();
        for (int i = 0; i < team.Count; i++)
        {
            GameObject go = Pool.Get("GUI_MoveIcon", _teamerPanel.transform).gameObject;
            var item = Pool.GetComponent<TeamerItem>(go);
            item.UpdateContent(team[i]);
            // Each icon starts on the animation slot at its team index, so animationLight needs at
            // least as many entries as the team has heroes.
            item.transform.localPosition = _panel.animationLight[i].transform.localPosition;
            _teamers.Add(item);
        }
    }



    private void _HideTeamers()
    {
        // The icons go back to the pool, while the container panel was created here and is
        // destroyed outright.
        foreach (var item in _teamers)
        {
            Pool.Recycle(item.gameObject);
        }
        GameObject.Destroy(_teamerPanel.gameObject);
        _teamers = null;
        _teamerPanel = null;
    }

    /// <summary>
    /// 刷新所有英雄拖到阵法的时候显示所有英雄的对象,如果有阵法队列人数发生变化的话
    /// </summary>
    private void _UpdateTeamers()
    {
        List<HeroData> team = proxy.team;

        // Handles a change of one member at a time: it compares the counts, finds the one hero
        // present on one side but not the other, and animates that icon. Equal counts do nothing.
        if (team != null && _teamers != null)
        {
            if (team.Count > _teamers.Count)
            {
                // Added someone
                int index = team.FindIndex(h => !_teamers.Exists(t => t.hero == h));
                // index is the first team position whose hero has no icon yet; the new icon is
                // inserted there so the list order keeps matching the team.
                GameObject go = Pool.Get("GUI_MoveIcon", _teamerPanel.transform).gameObject;
                var teamer = Pool.GetComponent<TeamerItem>(go);
                teamer.UpdateContent(team[index]);
                _teamers.Insert(index, teamer);

                // Touch stays off until the MoveTo completion below turns it back on.
                _panel.DisableTouch();

                // The hero's queue divided by 10000 names the row the hero was placed in; for
                // example, queue 20345 gives 2, the second row. That row is taken from the normal
                // or the mercenary formation, depending on which view is shown. The icon starts at
                // that row slot's world position and flies to its team slot.
                switch (teamer.hero.queue / 10000)
                {
                    case 1:
                        if (!_panel.isMercenaryPhalanx)
                        {
                            teamer.transform.position = _panel.firstPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position;
                        }
                        else
                        {
                            teamer.transform.position = _panel.firstMercenaryPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position;
                        }
                        break;
                    case 2:
                        if (!_panel.isMercenaryPhalanx)
                        {
                            teamer.transform.position = _panel.secondPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position;
                        }
                        else
                        {
                            teamer.transform.position = _panel.secondMercenaryPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position;
                        }

                        break;
                    case 3:
                        if (!_panel.isMercenaryPhalanx)
                        {
                            teamer.transform.position = _panel.thirdPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position;
                        }
                        else
                        {
                            teamer.transform.position = _panel.thirdMercenaryPhalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position;
                        }

                        break;
                    default:
                        Log.Debug("Add没有找到该英雄的所在列表" + teamer.hero.name + ":" + teamer.hero.queue);
                        break;
                }

                // When the flight ends, the target slot is highlighted and touch is re-enabled.
                teamer.MoveTo(_panel.animationLight[index].transform.localPosition, false, () =>
                {
                    _panel.HighLight(_panel.animationLight[index]);
                    _panel.EnableTouch();
                }, false);

                HeroAudioUtil.PlayBirthVoice(teamer.hero.tplID);

                //后续的右移一位
                for (int i = index + 1; i < _teamers.Count; i++)
                {
                    _teamers[i].MoveTo(_panel.animationLight[i].transform.localPosition, false, null, false);
                }
            }
            else if (team.Count < _teamers.Count)
            {
                // someone is out                
                int index = _teamers.FindIndex(t => !team.Exists(h => h == t.hero));
                // The icon whose hero left the team. It is removed from the list before animating
                // so the remaining indices match the team again.
                TeamerItem teamer = _teamers[index];
                _teamers.RemoveAt(index);

                _panel.DisableTouch();

                // The same queue-to-row mapping used for additions picks the row the departing
                // icon flies back to.
                switch (teamer.hero.queue / 10000)
                {
                    case 1:
                        if (!_panel.isMercenaryPhalanx)
                        {
                            _RemoveTeamer(teamer, _panel.firstPhalanx);
                        }
                        else
                        {
                            _RemoveTeamer(teamer, _panel.firstMercenaryPhalanx);
                        }

                        break;
                    case 2:
                        if (!_panel.isMercenaryPhalanx)
                        {
                            _RemoveTeamer(teamer, _panel.secondPhalanx);
                        }
                        else
                        {
                            _RemoveTeamer(teamer, _panel.secondMercenaryPhalanx);
                        }
                        break;
                    case 3:
                        if (!_panel.isMercenaryPhalanx)
                        {
                            _RemoveTeamer(teamer, _panel.thirdPhalanx);
                        }
                        else
                        {
                            _RemoveTeamer(teamer, _panel.thirdMercenaryPhalanx);
                        }

                        break;
                    default:
                        Log.Debug("Remove没有找到该英雄的所在列表" + teamer.hero.name + ":" + teamer.hero.queue);
                        break;
                }
                //后续的左移一位
                for (int i = index; i < _teamers.Count; i++)
                {
                    _teamers[i].MoveTo(_panel.animationLight[i].transform.localPosition, false, null, false);
                }
            }
        }
    }

    /// <summary>
    /// Bulk change: the icon list grows with new pooled icons, or shrinks from the end, until its
    /// count equals the team's. Every icon is then rebound to team[i] and snapped to slot i without
    /// animation.
    /// </summary>
    private void _ChangeTeamers()
    {
        List<HeroData> team = proxy.team;
        if (team.Count > _teamers.Count)
        {
            int count = team.Count - _teamers.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject go = Pool.Get("GUI_MoveIcon", _teamerPanel.transform).gameObject;
                var item = Pool.GetComponent<TeamerItem>(go);
                _teamers.Add(item);
            }
        }
        else if (team.Count < _teamers.Count)
        {
            // Shrinking from 5 icons to 3 recycles indices 4 and 3 first and then removes the last
            // entry twice. Recycling before removing keeps the indices valid during the first
            // loop.
            int count = _teamers.Count - team.Count;
            for (int i = 0; i < count; i++)
            {
                Pool.Recycle(_teamers[_teamers.Count - 1 - i].gameObject);
            }

            for (int i = 0; i < count; i++)
            {
                _teamers.RemoveAt(_teamers.Count - 1);
            }
        }
        for (int i = 0; i < _teamers.Count; i++)
        {
            _teamers[i].UpdateContent(team[i]);
            _teamers[i].transform.position = _panel.animationLight[i].transform.position;
        }
    }

    /// <summary>
    /// Recycles every icon but keeps the list object, so a later update compares against an empty
    /// list rather than null.
    /// </summary>
    private void _ResetTeamers()
    {
        for (int i = 0; i < _teamers.Count; i++)
        {
            Pool.Recycle(_teamers[i].gameObject);
        }
        _teamers.RemoveRange(0, _teamers.Count);
        _panel.UpdateContent();
    }

    /// <summary>
    /// 设定的阵法中移除英雄
    /// </summary>
    /// <param name="teamer"></param>
    /// <param name="phalanx"></param>
    private void _RemoveTeamer(TeamerItem teamer, AsynPhalanx phalanx)
    {
        // Looks for the formation slot that still shows this hero. If one is found the icon flies
        // to it, otherwise it flies to the origin, and both paths re-enable touch when the move
        // finishes.
        GameObject go = phalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero);

        if (go != null)
        {
            teamer.MoveTo(phalanx.items.Find(item => item.GetComponent<FormationItem>().data == teamer.hero).transform.position, true, _panel.EnableTouch, true);
        }
        else
        {
            teamer.MoveTo(Vector3.zero, true, _panel.EnableTouch, false);
        }
    }

    #endregion
}
