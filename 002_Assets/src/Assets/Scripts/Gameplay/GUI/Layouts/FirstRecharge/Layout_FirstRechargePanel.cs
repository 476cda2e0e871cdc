/*
 * Holds close and shop buttons, a body object, a reward box and a hero item object.
 */
using UnityEngine;

public class Layout_FirstRechargePanel : Layout_Panel {
    public UIButton closeBtn;

    public UIButton GoToShopBtn;
    public GameObject body;
    public PhalanxBox rewardList;
    public GameObject heroItem;
}
