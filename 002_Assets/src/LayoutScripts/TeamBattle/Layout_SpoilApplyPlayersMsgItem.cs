using UnityEngine;

/// <summary>
/// Applicant row. The level uses two image objects plus a label.
/// </summary>
public class Layout_SpoilApplyPlayersMsgItem : MonoBehaviour {

	public UILabel txtRanking;      //名次

    public UISprite headIcon;		//头部头像

    public UISprite headFrame;		//头部边框

    public GameObject levelImg1;      //等级图片

    public GameObject levelImg2;     //等级图片

    public UILabel txtLevelNum;		//玩家等级

    public UILabel txtPlayerName;	//玩家名字
}
