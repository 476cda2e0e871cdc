/*
 * Reward detail panel: time, description and name labels with item, grade and part sprites.
 */
using UnityEngine;

public class Layout_SignInRewardItemInfoPanel : Layout_Panel
{
    public UILabel txtTimeCount;
    public UILabel txtDesdescribe;
    public UILabel txtItemName;
    public UISprite pngItem;
    public UISprite pngItemGrade;
    public UISprite imgPart;     //显示ipad中奖励物品的部位图标
}
