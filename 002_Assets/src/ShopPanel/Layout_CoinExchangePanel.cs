/*
 * Coin exchange dialog: OK and cancel buttons, content, diamond and coin labels, a scroll view
 * with center-on-child, and a reward box.
 */
using UnityEngine;

public class Layout_CoinExchangePanel : Layout_Panel
{

    public UIButton btnCancel;
    public UIButton btnOK;
    public UILabel txtContent;

    public UILabel txtDiamond;
    public UILabel txtCoin;    

    public UISprite imgRewardBG;
    public UIScrollView scrollView; //exchange照常跟随中间的那个条目
    public UICenterOnChild centerOnChild;


    //增加一个框
    public PhalanxBox phalanxBoxReward;

}
