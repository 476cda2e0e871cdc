using UnityEngine;

//公告内容界面
public class Layout_AnnouncementDescView : Layout_Panel {
    /// <summary>
    /// Inspector references only; this class registers no click handlers.
    /// </summary>
    public UIButton back; //返回按钮
    public UIButton goAction; //活动详细界面按钮
}
