/*
 * Freezes a target only if it stays nearly in place through a delay. _Apply records the target's x
 * position in posDic by name and starts a coroutine. After WaitForSuperAction.Do, the coroutine
 * compares positions. If the target moved less than 0.5 and passes the miss and immunity checks,
 * it adds a Frozen effect whose life is scaled by level and _CheckTime.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
using UnityEngine;

public class Freeze : HitEffect
{
    public int hitTime { get { return layout.GetInt("hitTime"); } }//攻击进展时长
    public int baseLifeTime { get { return layout.GetInt("baseLifeTime"); } }
    public int deltaByLv { get { return layout.GetInt("deltaByLv"); } }
    public EffectPos fxPos { get { return (EffectPos)layout.GetEnum("fxPos"); } }
    public string fx { get { return layout.GetString("fx"); } }
    public bool hideObject { get { return layout.GetBool("hideObject"); } }

    float _oldPossition;
    bool isApply;
    /// <summary>
    /// Keyed by hero name, so a repeat hit on the same name overwrites the stored position.
    /// </summary>
    public Dictionary<string, float> posDic = new Dictionary<string, float>();

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // Overwriting or adding means a second hit restarts the position reference.
        if (posDic.ContainsKey(target.name))
        {
            posDic[target.name] = target.matchObject.position.x;
        }
        else
        {
            posDic.Add(target.name, target.matchObject.position.x);
        }

        StartCoroutine(StartToApply(target));
    }

    public IEnumerator StartToApply(Hero target)
    {
        yield return WaitForSuperAction.Do(this, 4);
        if (target != null)
        {
            if (target.matchObject != null && target.state != HeroState.Death)
            {
                if (posDic.ContainsKey(target.name))
                {
                    // Less than 0.5 units of x movement since the hit counts as staying put;
                    // anything more cancels the freeze.
                    if (Mathf.Abs(target.matchObject.position.x - posDic[target.name]) < 0.5f)
                    {
                        isApply = true;
                    }
                    else
                    {
                        isApply = false;
                    }
                }
            }

            // Death and immunity are checked again after the delay, because they may have changed
            // while waiting.
            if (isApply && !_CheckMiss(target, ImunityTypeExt.Freeze) && !IsImunityArmor(target, ImunityType.Magic) && !IsImunityArmor(target, ImunityType.NoDuration) && !IsImunityArmor(target, ImunityTypeExt.Freeze) && target.state != HeroState.Death)
            {
                Frozen frozen = target.AddEffect<Frozen>();

                frozen.fxPos = fxPos;
                // Hundredths: 150 plus 25 at level 2 gives 2.0 before _CheckTime.
                frozen.lifeTime = _CheckTime((baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f, target);
                frozen.fx = fx;
                frozen.hideObject = hideObject;
                frozen.actor = mHero;
                frozen.destroyOnActorDie = true;
            }
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
}
