/*
 * Item info panel layout with a price group and its two labels, plus item name, icon, grade,
 * description and part widgets.
 */
using UnityEngine;

public class Layout_NewActivityRewardsItemInfoPanel : Layout_Panel
{
    public GameObject priceGo;
    public UILabel priceName;
    public UILabel priceLabel;

    public UILabel txtItemName;
    public UISprite pngItemIcon;
    public UISprite pngItemGrade;
    public UILabel txtItemDes;
    public UISprite imgPart;
}
