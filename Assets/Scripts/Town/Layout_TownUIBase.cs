/*
 * Shared base of Layout_TownUI, which inherits every field below. It holds scene references for
 * the player's name, level, currencies, icon and VIP, plus the sign-in, Facebook bind, mail, month
 * card, guild and growth fund entries. It extends Layout_Panel and has no methods.
 */
using UnityEngine;

public class Layout_TownUIBase : Layout_Panel
{
    public GameObject MonthCardTipsShow;
    public UILabel MonthCardTipsLabel;
    public UILabel MouthCardLabel;
    public GameObject horn;
    public UIButton btnSignIn;
    public UIButton btnBindFacebook;
    public GameObject heroObject;
    public GameObject center;
    public UILabel txtPlayerCoin;
    public UILabel txtPlayerDiamond;
    public UILabel txtPlayerPhysicalStrength;
    public UILabel txtPlayerLevel;
    public UILabel txtPlayerName;
    public GameObject goVIPParent;
    public UILabel vipLevel;
    public UIButton vip;
    public UISprite pngPlayerIcon;
    public UISprite pngPlayerIconFrame;
    public UILabel txtSignMonth;
    public GameObject showMailIn;
    public GameObject monthCardBtn;
    public GameObject guildBtn;
    public UIButton btnGrowthFund;
    public UISprite imgGrowthFundRedhot;
}
