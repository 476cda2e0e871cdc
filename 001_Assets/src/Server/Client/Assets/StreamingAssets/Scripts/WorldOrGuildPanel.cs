/*
 * Lets the player share a PVP fight record to the world or to their guild. GetFightId stores the
 * fight id. Either share button then sends SHARE_PVP_RECORD with that id and a channel string and
 * recycles the panel.
 */
using Basic.Managers;
using UnityEngine;
/// <summary>
/// 分享到世界或公会界面
/// </summary>
public class WorldOrGuildPanel : Panel {
    private Layout_WorldOrGuildPanel _mLayout;
    private Layout_WorldOrGuildPanel _layout {
        get{
            if (_mLayout == null){
                _mLayout = GetComponent<Layout_WorldOrGuildPanel>();
            }
            return _mLayout;
        }
    }

    public PVPProxy proxy {
        get {
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    public UIButton btnClose {
        get {
            return _layout.btnClose;
        }
    }
    public UIButton btnWorld {
        get {
            return _layout.btnWorld;
        }
    }
    public UIButton btnGuild {
        get {
            return _layout.btnGuild;
        }
    }   

    // 初始化
    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnWorld).onClick += OnClickBtnWorld;
        Pool.GetComponent<UIEventListener>(btnGuild).onClick += OnClickBtnGuild;
    }

    private void OnClickBtnGuild(GameObject go)
    {
        // Without a guild, only a hint is shown and the panel stays open.
        if (!GuildManager.instance.isHaveGuild)
        {
            Hint.Show(OTManager.Get("PVP_pvp_not_join_guild_notice", new string[0]), 110);
        }
        else
        {
            // The success hint is shown before the note is sent, without waiting for any reply.
            Hint.Show(OTManager.Get("PVP_share_success", new string[0]));
            // "1" marks a guild share here, and "2" marks a world share in OnClickBtnWorld.
            PureMVC.Patterns.Facade.Instance.SendNotification(PVPNote.SHARE_PVP_RECORD, id, "1");
            Pool.Recycle(gameObject);
        }
    }

    private void OnClickBtnWorld(GameObject go)
    {
        Hint.Show(OTManager.Get("PVP_share_success", new string[0]));
        PureMVC.Patterns.Facade.Instance.SendNotification(PVPNote.SHARE_PVP_RECORD, id, "2");
        Pool.Recycle(gameObject);
    }

    /// <summary>
    /// Fight id set by GetFightId. It must be set before a share click, or the default 0 is sent.
    /// </summary>
    long id;
    public void GetFightId(long fid)
    {
        id = fid;
    }

    // 回收
    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnWorld).onClick -= OnClickBtnWorld;
        Pool.GetComponent<UIEventListener>(btnGuild).onClick -= OnClickBtnGuild;
    }

    private void OnClickBtnClose(GameObject go){
        Audio.PlayClickClose();
        // Closing discards the panel without sharing.
        Pool.Recycle(gameObject);
    }
}
