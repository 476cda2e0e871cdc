/*
 * One exchange row: coin, diamond and crit labels.
 */
using UnityEngine;
public class Layout_CoinExchangePanelItem : MonoBehaviour {

    public UILabel txtCoinNum;
    public UILabel txtDiamondNum;
    public UILabel txtCrit;
}
