/*
 * Applies one configured amount either as healing or as damage, depending on whether attacker and
 * target share realTeamID. The amount grows with skill level and with the attacker's magic, and is
 * scaled by the owner's cure stat. The legal-target filter is built on first use and then reused
 * by IsApplicable.
 */
using UnityEngine;

public class CureOrHurt : HitEffect
{
    LegalTargetTypeAdjust _adjust;

    public int baseCount { get { return layout.GetInt("baseCount"); } }
    public int increaceByLv { get { return layout.GetInt("increaceByLv"); } }
    public int c { get { return layout.GetInt("c"); } }
    public LegalTargetType legal { get { return layout.GetLegalTargetType("legal"); } }
    public LegalTargetTypeAdjust adjust
    {
        get
        {
            // Built only once, so later changes to the "legal" layout value are not picked up.
            if (_adjust == null)
            {
                _adjust = new LegalTargetTypeAdjust(legal);
            }

            return _adjust;
        }
    }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (baseCount <= 0 || increaceByLv <= 0)
        {
            Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的basecount应该为正！");
        }
        if (attacker.realTeamID == target.realTeamID)
        {
            // Example: baseCount 100, increaceByLv 10, levelIndex 2, discount 100, magic 500, c
            // 2000 and cure 20 give (120 + 100) * 1.2 = 264.
            int hp = Mathf.CeilToInt(((baseCount + increaceByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f) * (mHero.cure * 0.01f + 1));
            target.health += hp;
            target.ShowAddHealth(hp);
        }
        else if (!IsImunityArmor(target, ImunityType.Magic) && !IsImunityArmor(target, ImunityType.NoDuration) && target.state != HeroState.Death)
        {
            // Same formula, negated, because a negative health change means damage. Subtracting it
            // below adds its size to hurtOther.
            int damage = -Mathf.CeilToInt(((baseCount + increaceByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f) * (mHero.cure * 0.01f + 1));
            target.health += damage;
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Phy, damage, true));
            mHero.dynamicData.other.hurtOther -= damage;
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return adjust.IsLegal(attacker, target) && base.IsApplicable(attacker, target);
    }
}
