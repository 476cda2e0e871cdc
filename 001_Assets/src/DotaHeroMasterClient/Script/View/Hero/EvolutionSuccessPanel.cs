/*
 * Shows a before-and-after summary of raising a hero's star. It takes HeroData that is already
 * upgraded and draws portraits one star apart. It prints the previous and current growth of
 * strength, intelligence and agility; growth is stored in tenths and shown divided by 10. It also
 * prints each attribute's gain at the hero's current level. The layout is fetched on first use,
 * the close button is bound in _Init and unbound in _Dispose, and closing also stops any sound
 * playing on speaker1.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class EvolutionSuccessPanel : Panel
{
    private Layout_EvolutionSuccessPanel _mLayout;
    private HeroPhoto _preHeroInfo;
    private HeroPhoto _currentHeroInfo;

    #region Layer UI Objects

    /// <summary>
    /// UI相关层级
    /// </summary>
    private Layout_EvolutionSuccessPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_EvolutionSuccessPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// 原力量成长
    /// </summary>
    public UILabel txtPreStrengthGrow
    {
        get { return _layout.txtPreStrengthGrow; }
    }

    /// <summary>
    /// 原智力成长
    /// </summary>
    public UILabel txtPreIntelligenceGrow
    {
        get { return _layout.txtPreIntelligenceGrow; }
    }

    /// <summary>
    /// 原敏捷成长
    /// </summary>
    public UILabel txtPreAgilityGrow
    {
        get { return _layout.txtPreAgilityGrow; }
    }

    /// <summary>
    /// 当前力量成长
    /// </summary>
    public UILabel txtCurrentStrengthGrow
    {
        get { return _layout.txtCurrentStrengthGrow; }
    }

    /// <summary>
    /// 当前智力成长
    /// </summary>
    public UILabel txtCurrentIntelligenceGrow
    {
        get { return _layout.txtCurrentIntelligenceGrow; }
    }

    /// <summary>
    /// 当前敏捷成长
    /// </summary>
    public UILabel txtCurrentAgilityGrow
    {
        get { return _layout.txtCurrentAgilityGrow; }
    }

    /// <summary>
    /// 力量变化
    /// </summary>
    public UILabel txtStrengthChange
    {
        get { return _layout.txtStrengthChange; }
    }

    /// <summary>
    /// 智力变化
    /// </summary>
    public UILabel txtIntelligenceChange
    {
        get { return _layout.txtIntelligenceChange; }
    }

    /// <summary>
    /// 敏捷变化
    /// </summary>
    public UILabel txtAgilityChange
    {
        get { return _layout.txtAgilityChange; }
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    /// <summary>
    /// 原始英雄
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

    /// <summary>
    /// 新英雄
    /// </summary>
    public HeroPhoto currentHeroInfo
    {
        get
        {
            if (_currentHeroInfo == null)
                _currentHeroInfo = Pool.GetComponent<HeroPhoto>(_layout.currentHeroInfo);

            return _currentHeroInfo;
        }
    }

    #endregion

    protected override void _Init()
    {
        // Although named for a mask, this handler is attached to btnClose.
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick += _OnMaskClick;
        Log.Debug("_Init");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick -= _OnMaskClick;
    }

    private void _OnMaskClick(UnityEngine.GameObject go)
    {
        // The panel is closed first, and then any clip still playing on speaker1 is stopped.
        ToClosePanel();
        if(Audio.Instance.speaker1.isPlaying)
        {
            Audio.Instance.speaker1.Stop();
        }
    }

    /// <summary>
    /// 初始化界面 数值变化
    /// </summary>
    /// <param name="heroData">当前英雄数据：升星之后的</param>
    public void UpdateEvolutionSuccessPanel(HeroData heroData)
    {
        // The previous portrait uses star - 1, and every starIndex - 1 lookup below requires
        // starIndex to be at least 1.
        perHeroInfo.UpdateContent(heroData.dynamicData.level, heroData.dynamicData.star - 1, heroData.dynamicData.grade, heroData.icon, false, false);
        currentHeroInfo.UpdateContent(heroData.dynamicData.level, heroData.dynamicData.star, heroData.dynamicData.grade, heroData.icon, false, false);

        // Growth values are integers in tenths, so a stored 25 is shown as "2.5".
        txtPreStrengthGrow.text = (heroData.strengthGrowup[heroData.dynamicData.starIndex - 1] / 10.0f).ToString();
        txtPreIntelligenceGrow.text = (heroData.intelligenceGrowup[heroData.dynamicData.starIndex - 1] / 10.0f).ToString();
        txtPreAgilityGrow.text = (heroData.agilityGrowup[heroData.dynamicData.starIndex - 1] / 10.0f).ToString();

        txtCurrentStrengthGrow.text = (heroData.strengthGrowup[heroData.dynamicData.starIndex] / 10.0f).ToString();
        txtCurrentIntelligenceGrow.text = (heroData.intelligenceGrowup[heroData.dynamicData.starIndex] / 10.0f).ToString();
        txtCurrentAgilityGrow.text = (heroData.agilityGrowup[heroData.dynamicData.starIndex] / 10.0f).ToString();

        // The gain is the growth difference times the current level, divided by 10.0f after the
        // integer multiplication. For example, growth rising from 25 to 30 at level 40 gives
        // 5*40/10 = 20, shown as "(<strength label>+20)".
        txtStrengthChange.text = "(" + Basic.Managers.OTManager.Get("Hero_strength") + "+" + (heroData.strengthGrowup[heroData.dynamicData.starIndex] - heroData.strengthGrowup[heroData.dynamicData.starIndex - 1]) * heroData.dynamicData.level / 10.0f + ")";
        txtIntelligenceChange.text = "(" + Basic.Managers.OTManager.Get("Hero_intelligence") + "+" + (heroData.intelligenceGrowup[heroData.dynamicData.starIndex] - heroData.intelligenceGrowup[heroData.dynamicData.starIndex - 1]) * heroData.dynamicData.level / 10.0f + ")";
        txtAgilityChange.text = "(" + Basic.Managers.OTManager.Get("Hero_agility") + "+" + (heroData.agilityGrowup[heroData.dynamicData.starIndex] - heroData.agilityGrowup[heroData.dynamicData.starIndex - 1]) * heroData.dynamicData.level / 10.0f + ")";
    }
}
