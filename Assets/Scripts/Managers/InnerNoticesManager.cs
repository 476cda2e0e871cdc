using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The notices of the notices panel (the reply to 17003, which the announcement proxy asks for once it finds this
// manager) and where the phone-login tasks stand among them.
public class InnerNoticesManager
{
    private static InnerNoticesManager _instance = new InnerNoticesManager();
    public static InnerNoticesManager instance { get { return _instance; } }

    public List<AnouncementDown> updateNotices = new List<AnouncementDown>();
    public int phoneLoginTaskIndex1 = -1;
    public int phoneLoginTaskIndex2 = -1;

    private InnerNoticesManager()
    {
        ProtocolManager.AddListener<PtAction<AnouncementDown[]>>(17003, _OnNotices);
    }

    private void _OnNotices(int errCode, AnouncementDown[] down = null)
    {
        if (errCode == 0 && down != null) updateNotices = new List<AnouncementDown>(down);
    }

    public void Clear()
    {
        updateNotices = new List<AnouncementDown>();
        phoneLoginTaskIndex1 = -1;
        phoneLoginTaskIndex2 = -1;
    }
}
