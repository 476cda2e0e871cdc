using UnityEngine;

/// <summary>
/// One record entry. phalanxHeroList is an AsynPhalanx nested inside the row.
/// </summary>
public class Layout_HighestDamageItem : MonoBehaviour {

    public UILabel txtRank;         //排名

    public UISprite imgSpBest;      //最高排名sprite

    public UILabel txtDamageValue;  //伤害数值

    public UISprite headIcon;       //玩家头像

    public UISprite headFrame;      //玩家头像边框

    public UILabel txtLevelNum;     //等级数值

    public GameObject levelImg1;    //图片

    public GameObject levelImg2;    //图片

    public UILabel txtPlayerName;   //名字

    public UILabel txtGuildName;    //工会名字

    public AsynPhalanx phalanxHeroList;  //方阵
}
