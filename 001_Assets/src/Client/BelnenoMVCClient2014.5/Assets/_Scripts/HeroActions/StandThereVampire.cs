/*
 * Heals the caster by the total health its standing attack removes from its targets. Attack logs
 * an error for more than one target but still runs the base attack. _ApplyEffect hits each target,
 * sums the health drops, and adds the total to the caster afterwards if the caster is still alive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ��Ѫ��Ч��
/// </summary>
public class StandThereVampire : StandThere {
    protected override IEnumerator Attack(List<Hero> targets)
    {
        if (targets.Count > 1)
            UnityEngine.Debug.LogError("������StandThereVampire��֧�ֶ���ʩ��");
        return base.Attack(targets);
    }

    protected override IEnumerator _ApplyEffect(List<Hero> targets, int magnify)
    {
        int shouldIncHealth = 0;

        foreach (var target in targets)
        {
            if (mHero.dotaProxy.isCurrentOrderOver || mHero.state == HeroState.DEAD)// ���Ӷ�������ֵ
                break;
            if (IsLegalAttack(target))
            {
                int oldHealth = target.health;
                _ApplySingleEffect(mHero, target, magnify);
                int newHealth = target.health;
                // Only drops count: a target whose health rose or stayed the same adds nothing,
                // while a fall from 500 to 380 adds 120.
                if (newHealth < oldHealth)
                {
                    shouldIncHealth += oldHealth - newHealth;
                }
            }
            yield return StartCoroutine(WaitForSuperAction(actionTarget.mHitInterval, false));
        }
        // ����ս���Ƿ��������ɱʱ������Ѫ
        if (mHero.state != HeroState.DEAD && shouldIncHealth > 0)
        {
            mHero.health += shouldIncHealth;
            mHero.ShowAddHealth(shouldIncHealth);
        }
        yield return null;
    }
}
