/*
 * Lottery item layout with icons and labels. It also references its own rotation and scale
 * components, an effect object and an iScaleTimes int.
 */
using UnityEngine;

public class Layout_LotteryGoodsItem : MonoBehaviour {
    public UISprite bgIcon;
    public UISprite stoneIcon;
    public UISprite m_LotteryGoodsIcon;
    public UILabel m_labName;
    public UILabel sum;
    public UILabel m_labHeroToStone;
    public int iScaleTimes;
    public Layout_LotteryRotation m_LotteryRotationScript;
    public Layout_LotteryScale m_LotteryScaleScript;
    public GameObject m_objLotteryEffect;
}
