/*
 * Skin change panel layout with three view roots, hero and price widgets, lock and unlock objects,
 * and two numbered equipment groups with state labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_SkinChangePanel : Layout_Panel {
    public GameObject mainView;
    public GameObject skinView;
    public GameObject equipView;

    public UILabel heroName;
    public UISprite heroFrame;
    public UISprite heroIcon;
    public UIButton buyBtn;
    public UILabel price;
    public UISprite priceType;

    public GameObject unLockSkin;
    public GameObject LockSkin;

    /// <summary>
    /// Each numbered group has a root, an item list and a frame list. Nothing here ties the list
    /// lengths together.
    /// </summary>
    public GameObject equipList1;
    public GameObject equipList2;
    public List<GameObject> equipItemList1;
    public List<GameObject> equipItemList2;
    public List<UISprite> equipFrameList1;
    public List<UISprite> equipFrameList2;
    public UILabel skinState;
    public UILabel lockState;
    public UILabel expireTime;
    public UILabel grade1;
    public UILabel grade2;
}
