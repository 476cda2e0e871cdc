/*
 * Swaps attacker and target positions by a level-scaled chance, unless the target is dead or
 * immune to Magic or NoDuration.
 */
using UnityEngine;

public class Exchange : HitEffect
{
    public int baseProbability { get { return layout.GetInt("baseProbability"); } }
    public int probabilityByLv { get { return layout.GetInt("probabilityByLv"); } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // The chance is a percentage roll: 30 plus 5 at level 2 means a roll below 40 succeeds.
        if (!IsImunityArmor(target, ImunityType.Magic) && !IsImunityArmor(target, ImunityType.NoDuration) && target.state != HeroState.Death && mHero.Random(0, 100) < (baseProbability + probabilityByLv * mHeroAction.levelIndex))
        {
            // The temporary copy keeps the target's old position so it can be given to the
            // attacker.
            Vector3 tempPos = target.matchObject.position;
            target.matchObject.position = attacker.matchObject.position;
            attacker.matchObject.position = tempPos;
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
}
