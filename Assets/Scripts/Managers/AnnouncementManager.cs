/*
 * One shared instance holds annouTpl. Init rebuilds it from the announcement templates whose
 * isOpen is non-zero. A missing table gives an empty list, and the list is also empty before Init.
 */
using System.Collections.Generic;
using Basic.Managers;

// The announcements that are open (announcement table).
public class AnnouncementManager
{
    private static AnnouncementManager _instance = new AnnouncementManager();
    public static AnnouncementManager instance { get { return _instance; } }

    public List<AnnouncementTplItem> annouTpl = new List<AnnouncementTplItem>();

    public void Init()
    {
        var items = TPLManager.instance.announcementTplItems;
        annouTpl = items == null ? new List<AnnouncementTplItem>() : new List<AnnouncementTplItem>(items).FindAll(a => a.isOpen != 0);
    }
}
