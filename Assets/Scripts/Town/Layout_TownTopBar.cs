/*
 * Serialized references for the town's top bar: add buttons and bar sprites for coin, diamond and
 * PhyStrength, the hint object, and the mail and special activity buttons. It has no methods.
 */
using UnityEngine;

public class Layout_TownTopBar : MonoBehaviour
{
    public UIButton btnAddCoin;
    public UISprite imgCoinBar;
    public UIButton btnAddDiamond;
    public UIButton imgAddDiamond;
    public UISprite imgDiamondBar;
    public UIButton btnAddPhyStrength;
    public UISprite imgPhyStrengthBar;
    public GameObject barPhyStrengthHint;
    public UILabel labBuyStrengthNum;
    public UIButton btnMail;
    public UIButton btnSpecialActivity;
}
