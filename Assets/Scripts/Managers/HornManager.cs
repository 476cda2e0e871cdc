/*
 * Keeps the latest system notice pushed by the server and looks up horn table rows by id. Init
 * registers _OnNotice once, guarded by _inited. Clear removes that listener, resets the guard so
 * Init can register again, and drops the stored notice.
 */
using System;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The horn: the last system notice the server pushed, over the horn table.
public class HornManager : IManager
{
    public const string SYSTEM_NOTICE = "SYSTEM_NOTICE";
    private static HornManager _instance = new HornManager();
    public static HornManager instance { get { return _instance; } }

    public System_noticeDown horn;
    private bool _inited;

    private HornManager() { }

    public void Init()
    {
        if (_inited) return;
        _inited = true;
        ProtocolManager.AddListener<PtAction<System_noticeDown>>((int)ProtocolCmd.SYSTEM_NOTICE, _OnNotice);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<System_noticeDown>>((int)ProtocolCmd.SYSTEM_NOTICE, _OnNotice);
        _inited = false;
        horn = null;
    }

    public HornList GetHorn(int id)
    {
        var items = TPLManager.instance.hornTplItems;
        // Returns null both when the horn table is not loaded and when no row has the id.
        return items == null ? null : Array.Find(items, h => h.id == id);
    }

    private void _OnNotice(int errCode, System_noticeDown down = null)
    {
        if (errCode != 0 || down == null) return;
        // The notice is stored before SYSTEM_NOTICE is raised, so listeners reading horn see the
        // new notice.
        horn = down;
        EventManager.instance.DispatchEvent(this, SYSTEM_NOTICE);
    }
}
