/*
 * Limited-time hero panel layout grouping a reward scroll list, a button array and a slider with
 * light objects and value labels. It also holds buy buttons with price and point labels, hero
 * navigation and display widgets, and a red point object.
 */
using UnityEngine;

public class Layout_LimitedTimeHeroPanel : Layout_Panel {

    public UIButton btnClose;

    public UIScrollView rewardScroll;
    public AsynPhalanx rewardPhalanx;

    public UIButton[] btnGroup;

    public UISlider sliderBar;

    /// <summary>
    /// lights and litegralValues are separate arrays, and nothing here keeps them the same length.
    /// </summary>
    public GameObject[] lights;
    public UILabel[] litegralValues;

    public UILabel activityLeftTime;

    public UIButton btnHelp;
    public UIButton btnBuyOne;
    public UIButton btnBuyTen;

    public UILabel txtTimeTips;
    public UILabel txtOnePrice;
    public UILabel txtTenPrice;

    public UIButton btnLastHero;
    public UIButton btnNextHero;

    public UILabel txtOnePoint;
    public UILabel txtTenPoint;
    public UILabel txtLitegral;
    public UILabel txtRanking;
    public UILabel txtDiamond;

    public UIButton btnRanking;

    public UITexture texture;
    public UILabel txtHeroName;
    public UILabel txtHeroDes;

    public GameObject getReward;

    public GameObject redPoint;
}
