/*
 * PVP panel layout with ten UIButtons, four status labels, a first hero texture, a time object,
 * and two Phalanx rows with an xOffset float. btnShow is a UISprite, not a button.
 */
using UnityEngine;

public class Layout_PVPPanel : Layout_Panel {
    public UIButton btnWebClose;
	public UIButton btnClose;
    public UIButton btnPVPRank;
    public UIButton btnReward;
	public UIButton btnChange;
	public UIButton btnFightRecord;
	public UIButton btnRecharge;
	public UIButton btnPVPFight;
	public UIButton btnResetPVP;
	public UIButton btnBuyPVPCount;
    public UISprite btnShow;
	public UILabel txtPvPRemainTime;
	public UILabel txtMyPVPRank;
	public UILabel txtMyPower;
	public UILabel txtTimeCount;
	public UITexture imgFirstHero;
    public GameObject objTime;
    public Phalanx phalanx;
    public float xOffset;
    public Phalanx defenders;


}
