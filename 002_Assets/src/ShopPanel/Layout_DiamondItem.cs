/*
 * Diamond product row: name, price and intro labels, an icon, and a buy object.
 */
using UnityEngine;

public class Layout_DiamondItem : MonoBehaviour {

    public UILabel m_labDiamondName;
    public UISprite m_spDiamondIcon;
    public UILabel m_labPrice;
    public UILabel m_labIntro;
    public GameObject m_btnBuy;  //购买按钮
}
