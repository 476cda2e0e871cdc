/*
 * Fills a non-popup, unmasked hero panel that slides and fades in. It holds two text lists: the
 * hero's description, and its property lines. Growth stats are listed first, then one line per
 * property from HeroManager.GetHeroAllPropertyData. Child widgets are found by name on the first
 * update and cached. Each UpdateOneHeroDetailedInfo call clears both lists and rebuilds them from
 * the given HeroData.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic;
using Basic.Proxy;
using PureMVC.Patterns;

public class OneHeroDetailedInfoPanel : Panel
{
	private const string COLORRED = "[FF0000]";

	private const string COLORGREEN = "[00FF00]";

	private const string COLOREND = "[-]";
	
    private UITextList _txtHeroIntroduce;
    private UITextList _txtHeroProperty;
    private UILabel _txtHeroPropertyTitle;
    private bool _isReferenceInited = false;

    protected override void _PreStart()
    {
        isPopup = false;
        hasMask = false;
    }
	
    /// <summary>
    /// Both tweens are rewound before playing forward, so each open starts from the first frame
    /// rather than from where the last run stopped.
    /// </summary>
    protected override void _Init()
    {
        //开始播放界面动画
        base.GetComponent<TweenPosition>().ResetToBeginning();
        base.GetComponent<TweenPosition>().PlayForward();
        base.GetComponent<TweenAlpha>().ResetToBeginning();
        base.GetComponent<TweenAlpha>().PlayForward();
    }

  
	
    void OnDisable()
    {
        base.OnDisable();
		
        //恢复界面位置
        TweenPosition component = transform.GetComponent<TweenPosition>();
        if (null != component)
        {
            component.ResetToBeginning();
            component.enabled = true;
        }
    }
	
    /// <summary>
    /// The name lookups run once. After the flag is set, the cached widgets are reused even if the
    /// children later change.
    /// </summary>
    private void _InitReferences()
    {
        if (_isReferenceInited)
        {
            return;
        }

        _txtHeroIntroduce = UIUtil.GetChildByName<UITextList>(base.gameObject, "txtHeroIntroduce");
        _txtHeroProperty = UIUtil.GetChildByName<UITextList>(base.gameObject, "txtHeroProperty");
        _txtHeroPropertyTitle = UIUtil.GetChildByName<UILabel>(base.gameObject, "txtHeroPropertyTitle");


        _isReferenceInited = true;
    }


    public void UpdateOneHeroDetailedInfo(HeroData heroData)
    {
        _InitReferences();

        _txtHeroIntroduce.Clear();

        // In a verbatim string, @"\r" is the two characters backslash and r. Each such pair in the
        // description becomes a real CRLF line break.
        _txtHeroIntroduce.Add(heroData.desc.Replace(@"\r", "\r\n"));

        _txtHeroProperty.Clear();

        // heroData.dynamicData.starIndex must be a valid index into each growth array. Each value
        // is divided by 10 for display, so 125 shows as 12.5.
        _txtHeroProperty.Add(OTManager.Get("Hero_strength_growup") + "[f16a2e]：[-][d0c6b8]" +(((float)heroData.strengthGrowup[heroData.dynamicData.starIndex])/10f).ToString() + COLOREND);
        _txtHeroProperty.Add(OTManager.Get("Hero_intelligence_growup") + "[f16a2e]：[-][d0c6b8]" + (((float)heroData.intelligenceGrowup[heroData.dynamicData.starIndex])/10f).ToString() + COLOREND);
        _txtHeroProperty.Add(OTManager.Get("Hero_agility_growup") + "[f16a2e]：[-][d0c6b8]" + (((float)heroData.agilityGrowup[heroData.dynamicData.starIndex])/10f).ToString() + COLOREND);

        Dictionary<int, AllProperty> dic = HeroManager.instance.GetHeroAllPropertyData(heroData);

        // Lines appear in the dictionary's enumeration order.
        foreach (var type in dic.Keys)
        {
            // A property is listed only when hero, equipment and skill values together sum above
            // zero.
            if (dic[type].heroProperty + dic[type].equipsProperty + dic[type].skillProperty > 0)
            {
                // Crit and block are shown as percentages. A bonus is appended as equipment plus
                // skill, so hero 5, equipment 3 and skill 2 reads "5% + 5%".
                if (type == (int)HeroData.PorpertyType.CRITQUOTIETY || type == (int)HeroData.PorpertyType.BLOCKQUOTIETY)
                {
                    if (dic[type].equipsProperty > 0 || dic[type].skillProperty > 0)
                    {
                        _txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + dic[type].heroProperty + "[-]" + "[90cd39]%  + " + (dic[type].equipsProperty + dic[type].skillProperty).ToString() + "%[-]");
                    }
                    else
                    {
                        _txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + dic[type].heroProperty + "%[-]");
                    }
                }
                else if (type == (int)HeroData.PorpertyType.ADD_SKILL_LEVEL)
                {
                    // For skill level, and likewise hit rate, defense and ride time below, the
                    // base value comes from a HeroData method rather than the dictionary. The
                    // appended bonus is equipsProperty only; skillProperty just decides whether a
                    // bonus part is shown. When neither bonus is positive and the base is not
                    // above zero, no line is added.
                    if (dic[type].equipsProperty > 0 || dic[type].skillProperty > 0)
                    {
                        if (heroData.addSkillLevel() > 0)
							_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + heroData.addSkillLevel() + "[-]" + "[90cd39] + " + dic[type].equipsProperty.ToString() + COLOREND);
                        else
							_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8] + " + dic[type].equipsProperty.ToString() + COLOREND);
                    }
                    else if (heroData.addSkillLevel() > 0)
						_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + heroData.addSkillLevel() + COLOREND);
                }
                else if (type == (int)HeroData.PorpertyType.ADD_HITRATE)
                {
                    // This follows the skill-level pattern, with addHitRate() as the base value.
                    if (dic[type].equipsProperty > 0 || dic[type].skillProperty > 0)
                    {
                        if (heroData.addHitRate() > 0)
							_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + heroData.addHitRate() + "[-]" + "[90cd39] + " + dic[type].equipsProperty.ToString() + COLOREND);
                        else
							_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8] + " + dic[type].equipsProperty.ToString() + COLOREND);
                    }
                    else if (heroData.addHitRate() > 0)
						_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + heroData.addHitRate() + COLOREND);
                }
                else if (type == (int)HeroData.PorpertyType.ADD_DEFENSE)
                {
                    // This follows the same pattern, using addSilenceDefend() for the defense
                    // base.
                    if (dic[type].equipsProperty > 0 || dic[type].skillProperty > 0)
                    {
                        if (heroData.addSilenceDefend() > 0)
							_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + heroData.addSilenceDefend() + "[-]" + "[90cd39] + " + dic[type].equipsProperty.ToString() + COLOREND);
                        else
							_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8] + " + dic[type].equipsProperty.ToString() + COLOREND);
                    }
                    else if (heroData.addSilenceDefend() > 0)
						_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + heroData.addSilenceDefend() + COLOREND);
                }
                else if (type == (int)HeroData.PorpertyType.RIDE_TIME)
                {
                    // This follows the same pattern, with desTime() as the ride-time base.
                    if (dic[type].equipsProperty > 0 || dic[type].skillProperty > 0)
                    {
                        if (heroData.desTime() > 0)
							_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + heroData.desTime() + "[-]" + "[90cd39] + " + dic[type].equipsProperty.ToString() + COLOREND);
                        else
							_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8] + " + dic[type].equipsProperty.ToString() + COLOREND);
                    }
                    else if (heroData.desTime() > 0)
						_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + heroData.desTime() + COLOREND);
                }
                else
                {
                    // For every other property, the bonus is equipment plus skill. Hero 100,
                    // equipment 20 and skill 5 reads "100 + 25". A zero hero value shows only "+
                    // 25".
                    if (dic[type].equipsProperty > 0 || dic[type].skillProperty > 0)
                    {
                        if (dic[type].heroProperty != 0)
                            _txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + dic[type].heroProperty + "[-]" + "[90cd39] + " + (dic[type].equipsProperty + dic[type].skillProperty).ToString() + COLOREND);
                        else
							_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8] + " + (dic[type].equipsProperty + dic[type].skillProperty) + COLOREND);
                    }
                    else
						_txtHeroProperty.Add(dic[type].heroPropertyName + "[d0c6b8]: [-]" + "[d0c6b8]" + dic[type].heroProperty + COLOREND);
                }
            }
        }
    }
}
