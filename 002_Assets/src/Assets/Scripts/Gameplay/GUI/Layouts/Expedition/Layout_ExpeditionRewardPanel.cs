/*
 * Holds one label reference for the reward amount; no methods.
 */
using UnityEngine;

public class Layout_ExpeditionRewardPanel : Layout_Panel {
    public UILabel txtRewardMoney;
}
