using System.Collections.Generic;
using Basic.Managers;
using NetProtocol;

// The notices of the notices panel and where the phone-login tasks stand among them.
public class InnerNoticesManager
{
    private static InnerNoticesManager _instance = new InnerNoticesManager();
    public static InnerNoticesManager instance { get { return _instance; } }

    public List<AnouncementDown> updateNotices = new List<AnouncementDown>();
    public int phoneLoginTaskIndex1 = -1;
    public int phoneLoginTaskIndex2 = -1;

    public void Clear()
    {
        updateNotices = new List<AnouncementDown>();
        phoneLoginTaskIndex1 = -1;
        phoneLoginTaskIndex2 = -1;
    }
}
