/*
 * Purchase confirmation panel exposing one content label for the item.
 */
using UnityEngine;

public class Layout_BuyConfirmPanel : Layout_Panel {

    public UILabel content; //商品名称
}
