/*
 * Panel layout with labels named in Pre and Current pairs, two Layout_HeroPhoto views, skill icon
 * widgets and a close button.
 */
using UnityEngine;

public class Layout_AdvanceSuccessPanel : Layout_Panel
{
    public UILabel txtPreHealth;
    public UILabel txtPrePower;
    public UILabel txtCurrentHealth;
    public UILabel txtCurrentPower;

    public UISprite imgBg;
    public UISprite imgBgFrame;

    public Layout_HeroPhoto perHeroInfo;
    public Layout_HeroPhoto currentHeroInfo;
    public GameObject goNewKill;
    public UIButton btnClose;

    public UISprite Icon;
    public UILabel txtName;
    public UILabel txtDes;

    /// <summary>
    /// Paired with defaltClosePos below; nothing in this class chooses between the two.
    /// </summary>
    public Vector3 hasNewSkillClosePos;
    
    public Vector3 defaltClosePos;
}
