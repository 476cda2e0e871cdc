/*
 * Agility hero stats: each getter takes the Hero base value and adds a bonus scaled from
 * strengthex, agilityex or intelligenceex.
 */
using UnityEngine;

public class AgilityHero : Hero {
    #region 静态属性

    override public HeroType type
    {
        get
        {
            return HeroType.Agility;
        }
    }

    #endregion
    #region 整点基础属性

    override public int maxHealth
    {
        get
        {
            // Each point of strengthex adds 18 health, so strengthex 10 adds 180.
            return base.maxHealth + strengthex * 18;
        }
    }

    override public int baseAttack
    {
        get
        {
            // The float result is truncated toward zero by the cast, so agilityex 3 gives 4.2 and
            // adds 4.
            return (int)(base.baseAttack + agilityex * 1.4f);
        }
    }

    override public int baseMagic
    {
        get
        {
            return (int)(base.baseMagic + intelligenceex * 2.4f);
        }
    }

    override public int baseAntiMagic
    {
        get
        {
            return (int)(base.baseAntiMagic + intelligenceex * .1f);
        }
    }

    override public int baseDefense
    {
        get
        {
            // Agility counts half as much as strength toward defense here: 14 agilityex or 7
            // strengthex each add 1.
            return (int)(base.baseDefense + agilityex / 14 + strengthex / 7);
        }
    }

    override public int basePhyCrit
    {
        get
        {
            return (int)(base.basePhyCrit + agilityex * .4f);
        }
    }

    #endregion
}
