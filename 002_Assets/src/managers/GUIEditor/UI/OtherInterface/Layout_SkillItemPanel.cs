/*
 * Skill item panel layout with a PhalanxTeam and two labels.
 */
using UnityEngine;

public class Layout_SkillItemPanel : Layout_Panel {
    public PhalanxTeam phalanx;
    public UILabel ableAdd;
    public UILabel surplusTime;
}
