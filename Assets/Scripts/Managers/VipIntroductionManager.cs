/*
 * Copies the table's VIP introduction rows into VipIntroductionList sorted by Vip_Level ascending,
 * so the index follows level order. With no table, the list is empty.
 */
using System.Collections.Generic;
using Basic.Managers;

// The VIP introductions of the table, by VIP level.
public class VipIntroductionManager
{
    private static VipIntroductionManager _instance = new VipIntroductionManager();
    public static VipIntroductionManager Instance { get { return _instance; } }

    public List<VIPIntroduction> VipIntroductionList = new List<VIPIntroduction>();

    public void Init()
    {
        var items = TPLManager.instance.vipIntroductionTplItems;
        VipIntroductionList = items == null ? new List<VIPIntroduction>() : new List<VIPIntroduction>(items);
        VipIntroductionList.Sort((a, b) => a.Vip_Level.CompareTo(b.Vip_Level));
    }
}
