/*
 * Shows the guild-fight enemy candidates on pages inside a centering scroll list and reports which
 * page ends up centered. UpdateContent(Guild_fight_infoDown) shows or hides both pages, then
 * passes each entry to the per-entry overload. That overload stores the computed max power and max
 * health on GuildProxy, keyed by promoting type, and then fills the page for that type. The page
 * array and the centering component are found by child name on first access and cached. Start
 * subscribes to the centering component's finished event and OnDestroy unsubscribes, so each
 * finished centering sends the centered page's index as a notification.
 */
using UnityEngine;
using System;
using NetProtocol;
using elsabex;
using PureMVC.Patterns;
using Basic.Managers;

public class GuildFightPanelPages : MonoBehaviour
{
    /// <summary>
    /// Found under the child named "Draggable" on first access; if the lookup yields null, it is
    /// retried on the next access.
    /// </summary>
    UICenterOnChild _centerOnChild;
    public UICenterOnChild centerOnChild
    {
        get 
        {
            if (null == _centerOnChild)
                _centerOnChild = UIUtil.GetChildByName<UICenterOnChild>(gameObject, "Draggable", true);
            return _centerOnChild;
        }
    }

    UIScrollView _scrollView;

    GuildFightEnemyPage[] _pages;
    public GuildFightEnemyPage[] pages
    {
        get 
        {
            if (_pages == null)
            {
                // Collects children named "promting" or "common"; UpdateContent indexes pages[0]
                // and pages[1], so at least two matches are expected.
                var ts = UIUtil.GetChildrenByName<Transform>(gameObject, true, new string[] { "promting", "common" });
                _pages = new GuildFightEnemyPage[ts.Count];
                for (int i = 0; i < ts.Count; i++)
                {
                    _pages[i] = Pool.GetComponent<GuildFightEnemyPage>(ts[i]);
                }
            }
            return _pages;
        }
    }

    void Start()
    {
        _scrollView = UIUtil.GetChildByName<UIScrollView>(gameObject, "Draggable", true);
        var center = centerOnChild;
        center.onFinished += _OnCenterFinished;
    }


    void OnDestroy()
    {
        var center = centerOnChild;
        center.onFinished -= _OnCenterFinished;
    }

    public void UpdateContent(promoteEnemyPlayerInfo info)
    {
        GuildProxy guildProxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // Overwrite-or-add keeps one entry per promoting type, so a later info of the same type
        // replaces the earlier max power and health.
        if (guildProxy.maxEnemyPower.ContainsKey((GuildManager.GuildFightPromotingType)info.type))
        {
            guildProxy.maxEnemyPower[(GuildManager.GuildFightPromotingType)info.type] = GuildManager.instance.CalculateMaxPower(info);
        }
        else
        {
            guildProxy.maxEnemyPower.Add((GuildManager.GuildFightPromotingType)info.type, GuildManager.instance.CalculateMaxPower(info));
        }
        if (guildProxy.maxEnemyHealth.ContainsKey((GuildManager.GuildFightPromotingType)info.type))
        {
            guildProxy.maxEnemyHealth[(GuildManager.GuildFightPromotingType)info.type] = GuildManager.instance.CalculateMaxHealth(info);
        }
        else
        {
            guildProxy.maxEnemyHealth.Add((GuildManager.GuildFightPromotingType)info.type, GuildManager.instance.CalculateMaxHealth(info));
        }
        // Health and power types share page 0, the common type uses page 1, and any other type
        // only updates the proxy values.
        switch ((GuildManager.GuildFightPromotingType)info.type)
        {
            case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_HEALTH:
                pages[0].UpdateContent((GuildManager.GuildFightPromotingType)info.type, info.enemyPlayerInfo);
                break;
            case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_POWER:
                pages[0].UpdateContent((GuildManager.GuildFightPromotingType)info.type, info.enemyPlayerInfo);
                break;
            case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_COMMON:
                pages[1].UpdateContent((GuildManager.GuildFightPromotingType)info.type, info.enemyPlayerInfo);
                break;
            default:
                break;
        }
    }

    public void UpdateContent(Guild_fight_infoDown data)
    {
        var promotes = data.enemyPlayerInfo;
        // A null or empty enemy list hides both pages; otherwise both are shown before each entry
        // fills its page.
        if (promotes == null || promotes.Length <= 0)
        {
            pages[0].gameObject.SetActive(false);
            pages[1].gameObject.SetActive(false);
        }
        else
        {
            pages[0].gameObject.SetActive(true);
            pages[1].gameObject.SetActive(true);
            for (int i = 0; i < data.enemyPlayerInfo.Length; i++)
            {
                UpdateContent(data.enemyPlayerInfo[i]);
            }
        }
    }

    void _OnCenterFinished()
    {
        // FindIndex returns -1 when the centered object is not one of the pages; Math.Max turns
        // that into 0, so the first page's index is reported.
        int index = (byte)Math.Max(0, Array.FindIndex(pages, (a) => { return a.gameObject == _centerOnChild.centeredObject.gameObject; }));
        Facade.Instance.SendNotification("UPDATE_GUILD_FIGHT_PANEL_PAGES_INDEX", index);
    }

    public void Left()
    {
        // Returns early when there are no pages, so CenterOn is never given a missing transform.
        if (pages == null || pages.Length < 1)
        {
            return;
        }
        // Left jumps straight to the first page and Right to the last, not one step at a time.
        centerOnChild.CenterOn(pages[0].transform);
    }

    public void Right()
    {
        if (pages == null || pages.Length < 1)
        {
            return;
        }
        centerOnChild.CenterOn(pages[pages.Length - 1].transform);
    }
}
