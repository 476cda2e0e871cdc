using UnityEngine;

/// <summary>
/// Inspector references for one box reward cell; there is no logic and there are no defaults.
/// </summary>
public class Layout_BoxLotteryItems : MonoBehaviour {
    public UILabel txtNum; //物品数量
    public UISprite imgFrame; //物品框
    public UISprite imgIcon; //物品图片
    public UISprite imgPart; //物品分类图片
    public UISprite imgNonius; //游标物品强调万能碎片 军团居里碎片
}
