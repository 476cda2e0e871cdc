/*
 * Shows a before-and-after summary of a hero's grade advance. It takes HeroData that is already
 * advanced and sizes the background by whether the new grade unlocks a skill. It then fills the
 * skill slot, draws two portraits one grade apart, and prints the previous and current health and
 * power. The previous values are not passed in; they are rebuilt from the new data by stepping the
 * grade index back by one. UI references come from a Layout_AdvanceSuccessPanel component, and the
 * two HeroPhoto portraits are fetched on first use and cached. Closing refreshes the hero detail
 * panel, may show a hint and recycles the panel to the pool.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class AdvanceSuccessPanel : Panel
{
    /// <summary>
    /// Grades 2, 4 and 7 are the only grades treated as unlocking a skill, and they map to
    /// skills[1], skills[2] and skills[3] in UpdateAdvanceSuccessPanel.
    /// </summary>
    private const int GET_NEW_SKILL_GREEN = 2;                                                              // 升级获得技能的等级：绿 
    private const int GET_NEW_SKILL_BLUE = 4;                                                               // 升级获得技能的等级：蓝
    private const int GET_NEW_SKILL_PURPLE = 7;                                                             // 升级获得技能的等级：紫
    /// <summary>
    /// These sizes apply to imgBg when the grade unlocks a skill; imgBgFrame uses the same width
    /// and a height 5 larger.
    /// </summary>
    public int HAS_NEW_SKILL_PANEL_HEIGHT = 441;
    public int HAS_NEW_SKILL_PANEL_Width = 458;
    /// <summary>
    /// These fallback sizes apply when the grade does not unlock a skill.
    /// </summary>
    public int DEFALT_PANEL_WIDTH = 441;
    public int DEFALT_PANEL_HEIGHT = 355;

    #region Layer UI Objects

    private Layout_AdvanceSuccessPanel _mLayout;													        // UI相关层级
    private HeroPhoto _preHeroInfo;
    private HeroPhoto _currentHeroInfo;
    private bool _hasNewSkill;
    private HeroData newHeroData;

    /// <summary>
    /// The layout component is looked up with GetComponent only once and is reused afterwards.
    /// </summary>
    private Layout_AdvanceSuccessPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_AdvanceSuccessPanel>();
            }
            return _mLayout;
        }
    }

    #region Head

    public UILabel txtPreHealth
    {
        get { return _layout.txtPreHealth; }
    }

    public UILabel txtPrePower
    {
        get { return _layout.txtPrePower; }
    }

    public UILabel txtCurrentHealth
    {
        get { return _layout.txtCurrentHealth; }
    }

    public UILabel txtCurrentPower
    {
        get { return _layout.txtCurrentPower; }
    }

    #endregion

    #region New Skill

    public UISprite imgBg
    {
        get { return _layout.imgBg; }
    }

    public UISprite imgBgFrame
    {
        get { return _layout.imgBgFrame; }
    }

    /// <summary>
    /// The HeroPhoto on the layout's portrait object is obtained through Pool.GetComponent on first
    /// access and then cached.
    /// </summary>
    public HeroPhoto perHeroInfo
    {
        get
        {
            if (_preHeroInfo == null)
                _preHeroInfo = Pool.GetComponent<HeroPhoto>(_layout.perHeroInfo);

            return _preHeroInfo;
        }
    }

    public HeroPhoto currentHeroInfo
    {
        get
        {
            if (_currentHeroInfo == null)
                _currentHeroInfo = Pool.GetComponent<HeroPhoto>(_layout.currentHeroInfo);

            return _currentHeroInfo;
        }
    }

    public UnityEngine.GameObject goNewKill
    {
        get { return _layout.goNewKill; }
    }

    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    public UISprite Icon
    {
        get { return _layout.Icon; }
    }

    public UILabel txtName
    {
        get { return _layout.txtName; }
    }

    public UILabel txtDes
    {
        get { return _layout.txtDes; }
    }

    public UnityEngine.Vector3 hasNewSkillClosePos
    {
        get { return _layout.hasNewSkillClosePos; }
    }

    public UnityEngine.Vector3 defaltClosePos
    {
        get { return _layout.defaltClosePos; }
    }


    #endregion

    #endregion

    protected override void _Init()
    {
        // _Dispose removes this same handler, so initializing a reused panel again does not
        // subscribe the handler twice.
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick += _OnCloseClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick -= _OnCloseClick;
    }

    /// <summary>
    /// This public entry closes the panel without a click; the GameObject argument is ignored by
    /// the handler.
    /// </summary>
    public void OnCloseClick()
    {
        _OnCloseClick(gameObject);
    }

    private void _OnCloseClick(UnityEngine.GameObject go)
    {
        // The hero detail panel is refreshed for the hero selected in HeroMediator before this
        // panel goes away.
        Facade.Instance.SendNotification("UPDATE_ALLHERO_DETAIL_PANEL", HeroMediator.currentHeroTplID);

        // When the proxy's advance goods list is non-empty, the player is told with a hint that
        // goods were returned.
        if (proxy.advance_Good_Info.good_info.Length > 0)
        {
            Hint.Show(Basic.Managers.OTManager.Get("Hero_return_enchanting_good"));
        }

        Pool.Recycle(gameObject);
    }

    #region Model

    public HeroProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
    }

    #endregion

    /// <summary>
    /// 初始化界面 数值变化
    /// </summary>
    /// <param name="heroData">当前英雄数据：升级阶级之后的</param>
    public void UpdateAdvanceSuccessPanel(HeroData heroData)
    {
        newHeroData = heroData;
        // For example, grade 4 sets the flag and later selects skills[2], while grade 3 hides
        // goNewKill and keeps the default size.
        _hasNewSkill = (newHeroData.dynamicData.grade == GET_NEW_SKILL_GREEN) || (newHeroData.dynamicData.grade == GET_NEW_SKILL_BLUE) || (newHeroData.dynamicData.grade == GET_NEW_SKILL_PURPLE);

        imgBg.height = _hasNewSkill ? HAS_NEW_SKILL_PANEL_HEIGHT : DEFALT_PANEL_HEIGHT;
        imgBg.width = _hasNewSkill ? HAS_NEW_SKILL_PANEL_Width : DEFALT_PANEL_WIDTH;
        // The frame is 5 taller than the background, so it is 446 against 441 with a skill and 360
        // against 355 without.
        imgBgFrame.height = _hasNewSkill ? HAS_NEW_SKILL_PANEL_HEIGHT + 5 : DEFALT_PANEL_HEIGHT + 5;
        imgBgFrame.width = _hasNewSkill ? HAS_NEW_SKILL_PANEL_Width : DEFALT_PANEL_WIDTH;
        goNewKill.SetActive(_hasNewSkill);

        if (_hasNewSkill)
        {
            switch (newHeroData.dynamicData.grade)
            {
                case GET_NEW_SKILL_GREEN:
                    UpdateSkillData(newHeroData.skills[1]);
                    break;
                case GET_NEW_SKILL_BLUE:
                    UpdateSkillData(newHeroData.skills[2]);
                    break;
                case GET_NEW_SKILL_PURPLE:
                    UpdateSkillData(newHeroData.skills[3]);
                    break;
            }
        }

        // The previous portrait is drawn at grade - 1 and the current one at the new grade, with
        // the same level and icon.
        perHeroInfo.UpdateContent(newHeroData.dynamicData.level, 0, newHeroData.dynamicData.grade - 1, newHeroData.icon, false, false);
        currentHeroInfo.UpdateContent(newHeroData.dynamicData.level, 0, newHeroData.dynamicData.grade, newHeroData.icon, false, false);

        // Previous values are derived from the new data, while the current values below are read
        // directly.
        txtPreHealth.text = _GetHeroPreHealth(newHeroData).ToString();
        txtPrePower.text = _GetHeroPrePower(newHeroData).ToString();

        txtCurrentHealth.text = newHeroData.maxHealth.ToString();
        txtCurrentPower.text = newHeroData.power.ToString();
    }

    /// <summary>
    /// 升级获得属性的变化 上阶 
    /// </summary>
    /// <param name="heroData"></param>
    /// <returns></returns>
    private int _GetHeroPreStrength(HeroData heroData)
    {
        // The pre-advance strength is the base strength at the previous grade index plus the star
        // growth times the level index, divided by 10 in integer math. For example, base 50,
        // growth 25 and levelIndex 9 give 50 + 225/10 = 72.
        return heroData.baseStrength[heroData.dynamicData.gradeIndex - 1] + heroData.strengthGrowup[heroData.dynamicData.starIndex] * heroData.dynamicData.levelIndex / 10;
    }

    private int _GetHeroPreHealth(HeroData heroData)
    {
        // The pre-advance health is the previous grade's base health plus 18 per point of
        // pre-advance strength. For example, base 1000 and strength 72 give 1000 + 1296 = 2296.
        return heroData.baseMaxHealth[heroData.dynamicData.gradeIndex - 1] + _GetHeroPreStrength(heroData) * 18;
    }

    private int _GetHeroPrePower(HeroData heroData)
    {
        // The current grade's GRADE_POWER bonus is swapped for the previous grade's. For example,
        // power 500 with bonuses 40 (current) and 30 (previous) gives 490.
        int power = heroData.power - HeroManager.GRADE_POWER[heroData.dynamicData.gradeIndex] + HeroManager.GRADE_POWER[heroData.dynamicData.gradeIndex - 1];

        // Skill-unlocking grades also remove 4 more power, using the same three grades that set
        // _hasNewSkill.
        switch(heroData.dynamicData.grade)
        {
            case GET_NEW_SKILL_GREEN:
            case GET_NEW_SKILL_BLUE:
            case GET_NEW_SKILL_PURPLE:
                power -= 4;
                break;
            default:
                break;
        }

        return power;
    }

    private void UpdateSkillData(SkillData skillData)
    {
        Icon.spriteName = skillData.icon;
        txtName.text = skillData.name;
        txtDes.text = skillData.desc;
    }
}
