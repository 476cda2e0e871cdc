/*
 * One sign-in reward cell: a count label, item, grade, VIP, mask, background and part sprites,
 * received and receivable markers, a color and a light object.
 */
using UnityEngine;


public class Layout_SignInRewardItem : MonoBehaviour {

    public UILabel txtItemCount;

    public UISprite pngVipLevel;

    public GameObject goIsReceive;

    public UISprite pngReawrdItem;

    public UISprite pngItemGrade;

    public UISprite pngMask;

    public UISprite pngBg;
    /// <summary>
    /// 显示物品的部位
    /// </summary>
    public UISprite imgPart;

    public GameObject goCanReceive;
    public Color oneTimeColor;
    //转动光效
    public GameObject backLight;
}
