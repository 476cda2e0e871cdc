/*
 * Switches a standing hero between a ranged attack and a close-quarters attack. The mode is near
 * when the foe is within the layout distance, or when no living front-row enemy is left;
 * actionRange, _PlayAttackFX and Attack all consult that test. Far mode fires one projectile per
 * target after _farModeDelay. Near mode, after _nearModeDelay, hits each target and every hero
 * around it within _nearModeRadius that the action target accepts, pausing _applyInterval between
 * targets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandThereChangeMode : HeroAction
{
    private float _nearModeDistance { get { return layout.GetInt("distance") * .01f; } }
    private float _nearModeRadius { get { return layout.GetInt("radius") * .01f; } }
    private float _nearModeDelay { get { return layout.GetInt("nearModeDelay") * .01f; } }
    private float _farModeDelay { get { return layout.GetInt("farModeDelay") * .01f; } }
    protected float _applyInterval { get { return layout.GetInt("applyInterval") * .01f; } }

    /// <summary>
    /// Զ�̹�����Ч
    /// </summary>
    public string projectile { get { return layout.GetString("projectile"); } }
    public Vector3 fxOffset { get { return layout.GetVector3("fxOffset"); } }
    public bool isTrack { get { return layout.GetBool("isTrack"); } }
    private float _fxDelay { get { return layout.GetInt("fxDelay") * .01f; } }

    public float  _flySpeed { get { return layout.GetInt("flySpeed" ) * .01f; } }
    public bool mustApplyMaxPreferredCount { get { return layout.GetBool("mustApplyMaxPreferredCount"); } }
    HeroAnimation nearModeAnimation { get { return (HeroAnimation)layout.GetEnum("nHeroAnimation"); } }

    public override int actionRange
    {
        get
        {
            // In near mode the range is the raw layout distance, kept in the same hundredths that
            // _nearModeDistance divides by 100, so 300 here matches 3.0 position units.
            if (_CheckAttackMode())
            {
                return layout.GetInt("distance");
            }
            else
            {
                return base.actionRange;
            }
        }
    }
    protected override IEnumerator _PlayAttackFX(List<Hero> targets)
    {
        // Attack FX is only played in near mode, after _attackFXDelay, and is skipped if the
        // action was force-quit in the meantime.
        if (_CheckAttackMode(targets))
        {
            yield return StartCoroutine(WaitForSuperAction(_attackFXDelay));
            if (!forceQuit) _AddAttackFX(targets);
        }
    }

    /// <summary>
    /// Whether a living enemy of the front row type is still on the field
    /// </summary>
    public bool HasFrontTypeOppHeroes()
    {
        // Integer division treats queue values 10000 to 19999 as front-row heroes; for example,
        // 12345 / 10000 is 1.
        return Hero.allHeros.Exists(h => h.realTeamID != mHero.realTeamID && h.state != HeroState.DEAD && h.baseData.queue / 10000 == 1);
    }

    /// <summary>
    /// ��鹥��ģʽ
    /// </summary>
    /// <returns></returns>
    bool _CheckAttackMode()
    {
        bool isNearMode = false;
        foreach (Hero h in Hero.allHeros)
        {
            // The no-front-row check sits inside the loop, so it is only reached when allHeros
            // holds at least one hero; an empty list yields far mode.
            if ((h.realTeamID != mHero.realTeamID && Mathf.Abs(mHero.position.x - h.position.x) < _nearModeDistance && h.state != HeroState.DEAD) || !HasFrontTypeOppHeroes())
            {
                isNearMode = true;
                break;
            }
        }
        return isNearMode;
    }

    /// <summary>
    /// ��鹥��ģʽ
    /// </summary>
    bool _CheckAttackMode(List<Hero> targets)
    {
        bool isNearMode = false;
        if (targets.Count > 0)
        {
            // Only the first target's horizontal distance is checked, and an empty list gives far
            // mode.
            if (Mathf.Abs(mHero.position.x - targets[0].position.x) < _nearModeDistance || !HasFrontTypeOppHeroes())
            {
                isNearMode = true;
            }
        }

        return isNearMode;
    }

    protected override IEnumerator Attack(List<Hero> targets)
    {
        bool isNearMode = _CheckAttackMode(targets);

        if (!isNearMode)
        {
            // Զ�̹���ģʽ
            StartCoroutine(WaitForSuperAction(_farModeDelay, _FarModeAttack, targets));
            yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
        }
        else
        {
            // ����ģʽ
            StartCoroutine(WaitForSuperAction(_nearModeDelay, _NearModeAttack, targets));
            yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(nearModeAnimation, false)));
        }
    }

    /// <summary>
    /// Զ�̹���ģʽ
    /// </summary>
    /// <param name="targets"></param>
    protected void _FarModeAttack(List<Hero> targets)
    {
        StartCoroutine(_ApplyFarModeFX(targets));
    }

    IEnumerator _ApplyFarModeFX(List<Hero> targets)
    {
        yield return StartCoroutine(WaitForSuperAction(_fxDelay));
        if (!forceQuit)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                Hero target = ConfirmTarget(targets[i]);
                // A target that fails ConfirmTarget stops the loop, so no projectiles are fired at
                // the remaining targets.
                if (target == null) break;
                Vector3 offset = fxOffset;
                // The offset is mirrored when the hero faces left, so the projectile starts on the
                // facing side.
                if (!mHero.isFacingRight) offset.x *= -1;

                MatchObject mo = _BuildMFX(projectile);
                MatchManager.instance.AddMatchObject(mo);
                mo.position = mHero.position + offset;
                var liner = mo.AddComponent<Liner>();

                liner.Init(this);
                liner.MoveTo(target, isTrack, _flySpeed, 100);
            }
        }
    }

    /// <summary>
    /// ����ģʽ
    /// </summary>
    /// <param name="targets"></param>
    protected void _NearModeAttack(List<Hero> targets)
    {
        StartCoroutine(_ApplyNearModeFX(targets));
    }

    protected virtual IEnumerator _ApplyNearModeFX(List<Hero> targets)
    {

        // There is no extra delay here, because Attack already waited _nearModeDelay before
        // calling _NearModeAttack.
        if (!forceQuit)
        {
            foreach (Hero tTarget in targets)
            {
                Hero target = ConfirmTarget(tTarget);
                if (target == null) break;
                _ApplyEffect(target);
                yield return StartCoroutine(WaitForSuperAction(_applyInterval, !mustApplyMaxPreferredCount));
                // Unless mustApplyMaxPreferredCount is set, a force-quit during the wait ends the
                // remaining hits.
                if (!mustApplyMaxPreferredCount && forceQuit)break;
            }
        }
    }
    /// <summary>
    /// ���ǵ���λ��Ч�����շ��������
    /// </summary>
    /// <param name="target"></param>
    void _ApplyEffect(Hero target)
    {
        // Effects are skipped entirely once the current order is over or while replaying.
        if (mHero.dotaProxy.isCurrentOrderOver) return;
        if (mHero.dotaProxy.isReplay) return;//��������ģʽ
        List<Hero> _targets = _GetCollaterals(target);
        //���ƻ�Ч��
        foreach (Hero _target in _targets)
        {
			_target.AddHeroFX(hitFX);
        }
		MatchManager.instance.match.PushEffects (this, _targets, 100,mHero.randomIndex);
    }

    /// <summary>
    /// ��ȡ�����Ӣ��
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    List<Hero> _GetCollaterals(Hero target)
    {
        List<Hero> targets = new List<Hero>();
        if (target == null) return targets;
        Hero.allHeros.ForEach(h =>
        {
            // The target itself passes the distance test, since its distance of 0 is below any
            // positive radius. For example, with radius 150 (1.5), a hero at x 3.0 beside a target
            // at x 2.0 is included if IsConfirmTarget accepts it.
            if (Mathf.Abs(h.position.x - target.position.x) < _nearModeRadius && actionTarget.IsConfirmTarget(target, h))
            {
                targets.Add(h);
            }
        });
        return targets;
    }
}
