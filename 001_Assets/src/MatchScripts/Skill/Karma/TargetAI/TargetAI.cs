/*
 * Base for preferred-target choosers: subclasses rank a list of legal targets. The public methods
 * fetch that list from the HeroAction on the same object and pass it to the subclass. Both public
 * methods skip the subclass when the list is empty, so a subclass always receives at least one
 * hero. Settings and the legalAI rules are read by key from the layout component, and legalAI is
 * built on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class TargetAI : MatchBehavior
{
    public Dynamic_MonoBehaviour layout;


    public bool useLegalAI
    {
        get { return layout.GetBool("useLegalAI"); }
    }

    private LegalTargetTypeAdjust _legalAI;

    public LegalTargetTypeAdjust legalAI
    {
        get
        {
            if (_legalAI == null)
            {
                _legalAI = new LegalTargetTypeAdjust(layout.GetLegalTargetType("legalAI"));
            }
            return _legalAI;
        }
    }

    private HeroAction _mHeroAction;
    protected HeroAction mHeroAction
    {
        get
        {
            if (_mHeroAction == null)
            {
                _mHeroAction = GetComponent<HeroAction>();
            }
            return _mHeroAction;
        }
    }

    /// <summary>
    /// Reads the cached field, so it stays null until mHeroAction has been read once; both public
    /// methods read mHeroAction first.
    /// </summary>
    protected Hero mHero
    {
        get
        {
            return _mHeroAction != null ? _mHeroAction.mHero : null;
        }
    }

    protected abstract Hero GetPreferredTarget(List<Hero> legalTargets);

    public Hero GetPreferredTarget()
    {
        List<Hero> legalTargets = mHeroAction.GetAllLegalTargets();
        return (legalTargets.Count > 0 ? GetPreferredTarget(legalTargets) : null);
    }

    public List<Hero> GetPreferredTargets(int count, bool canSameHero)
    {
        // A count below 1 is logged but does not stop the method; the loop does not run, and an
        // empty list comes back.
        if (count < 1) Log.Error("获取目标数量不能少于0");
        List<Hero> heros = new List<Hero>();
		List<Hero> datas = mHeroAction.GetAllLegalTargets();
        for (int i = 0; i < count; i ++)
        {
            if (datas.Count <= 0)
                break;
            Hero hero = GetPreferredTarget(datas);
            if (hero != null)
                heros.Add(hero);
            // Without canSameHero each chosen hero is removed, so count 3 over A and B gives A, B
            // and then stops; with canSameHero one hero can fill all three slots.
            if (!canSameHero)
                datas.Remove(hero);
        }

        if (heros.Count < 1)
        {
            Log.Debug(string.Concat(new object[] { "未获取到可用目标: Action(", mHeroAction, "), ID(", mHero.dynamicData.id, "), TplID(", mHero.dynamicData.tplID, ")" }));
        }

        return heros;
    }

    protected override void _Destroy()
    {
        _mHeroAction = null;
    }
}
