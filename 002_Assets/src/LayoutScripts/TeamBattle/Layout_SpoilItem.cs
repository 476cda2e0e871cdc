using UnityEngine;

/// <summary>
/// Spoil entry. It has the same apply button, label and greenMask fields as
/// Layout_SpoilApplicationQueuePanel.
/// </summary>
public class Layout_SpoilItem : MonoBehaviour {

    public GameObject reward;       //奖励

    public GameObject detail1;      //详情1

    public GameObject detail2;      //详情2

    public UILabel txtSpoilName;    //战利品名字

    public UILabel txtSpoilNum;     //战利品数量

    public UILabel txtApplyNum;     //参与人数

    public UILabel txtPlayerRank;   //玩家排名

    public UIButton btnDetail;      //详细按钮

    public UIButton btnApply;       //生请按钮

    public UILabel txtApply;        //申请名字

    public GameObject greenMask;      //遮罩
}
