using UnityEngine;

//公告主界面
public class Layout_AnnouncementPanel : Layout_Panel {
    /// <summary>
    /// Inspector references only; the class adds nothing to its Layout_Panel base.
    /// </summary>
    public Phalanx page; //我的公会信息
    public UIButton close; //关闭公告
}
