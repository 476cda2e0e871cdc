using UnityEngine;

//活动提示界面
// txtOpenDay 暂时用于表示伤害的值
public class Layout_ActivityNoticePanel : Layout_Panel {
    public UILabel txtDes;          // 描述
    public UILabel txtOpenDay;      // 运营日
    public UILabel txtLevelName;    //Title

    /// <summary>
    /// Callers must tolerate null here, since the field may be left unassigned.
    /// </summary>
    public Phalanx phalanx;         //BOSS列表 如果没有BOSS则不填写
}
