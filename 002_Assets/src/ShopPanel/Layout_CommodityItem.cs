/*
 * One shop commodity cell: sprites for backgrounds, icons, arrows and sold state, labels for name,
 * intro, price and count, and a tip button object.
 */
using UnityEngine;

public class Layout_CommodityItem : MonoBehaviour {

    public UISprite bgIcon;
    public UISprite stoneIcon;
    public UILabel commodityName;
    public UISprite commodityIcon;
    public UISprite markIcon;
    public UILabel commodityIntro;
    public UILabel price;
    public UISprite SellOf;
    public UISprite Icon;
    public UISprite currencyIcon;
    public UILabel goodsNum;
    public GameObject TipShowBtn;
    public UISprite sellBG;
    public UISprite itemBG;
    public UISprite leftArrow;
    public UISprite rightArrow;
    public UISprite jianban;

}
