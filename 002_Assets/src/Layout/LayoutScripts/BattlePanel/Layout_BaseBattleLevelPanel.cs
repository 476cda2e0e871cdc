/*
 * Shared base for battle level panels, derived from Layout_Panel; Layout_BattleLevelPanel extends
 * it with wipe and elite-attempt fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_BaseBattleLevelPanel : Layout_Panel
{
    public UILabel txtLevelName;
    public UITextList txtLevelDes;
    public PhalanxBox rewardPhalanx;
    public PhalanxBox enemyPhalanx;
    public UIButton btnFight;
    public UIButton btnClose;
    public UITexture imgHero;
    public UILabel txtPhyNeed;
    public List<UISprite> Stars;
}
