/*
 * Casts a chain skill from a standing pose. Attack starts the delayed _OnFX step, pauses for the
 * super action and waits for the cast animation. When dependOnHerostage is set, only the SECOND
 * hero stage casts: FIRST just yields a frame, and any other stage matches no case and does
 * nothing. _ApplyFX waits _hitDelay and then applies the effect to each target in turn, while the
 * _ApplyEffect override spawns a Chain match object across the targets before handing over to the
 * parent effect logic.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// վ��ʩ����---�����༼��
/// </summary>
public class StandThereChain : HeroAction {
    /// <summary>
    /// �Ƿ�ȡ����Ӣ�۵Ľ׶��ٻ�
    /// </summary>
    public bool dependOnHerostage { get { return layout.GetBool("dependOnHerostage"); } }
    protected float _applyInterval { get { return layout.GetInt("applyInterval") * .01f; } }
    private float _fxDelay { get { return layout.GetInt("fxDelay") * .01f; } }
    public float _hitDelay { get { return layout.GetInt("hitDelay") * .01f; } }
    public bool isFromAttackerToTarget { get { return layout.GetBool("isFromAttackerToTarget"); } }
    public string chain { get { return layout.GetString("chain"); } }
    public Vector3 fxOffset { get { return layout.GetVector3("fxOffset"); } }

    protected override IEnumerator _ApplyEffect(List<Hero> targets, int magnify)
    {
        Vector3 offset = fxOffset;
        if (!mHero.isFacingRight) offset.x *= -1;

        // ������Ч
        if (String.IsNullOrEmpty(chain))
        {
            // With no chain asset configured, only an error is logged, but the parent effect below
            // still runs.
            Log.Error(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有绑定投射物");
        }
        else
        {
            MatchObject mo = _BuildMFX(chain);
            MatchManager.instance.AddMatchObject(mo);
            var chainFX = mo.AddComponent<Chain>();


            // The chain is initialised with this action and then run over the full target list,
            // using the action target's hit interval between hits.
            chainFX.Init(this);
            chainFX.Do(targets, actionTarget.mHitInterval,isFromAttackerToTarget);

        }
        yield return StartCoroutine(_ParentApplyEffect(targets, magnify));
    }

    protected override IEnumerator Attack(List<Hero> targets)
    {
        if (dependOnHerostage)
        {
            Herostage herostage = mHero.heroStage;
            switch (herostage)
            {
                case Herostage.FIRST:
                    yield return null;
                    break;
                case Herostage.SECOND:
                    StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets));
                    _SuperActionPause(targets);
                    yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
                    break;
            }
        }
        else
        {
            StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets));
            _SuperActionPause(targets);
            yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
        }
    }

    /// <summary>
    /// ����Ч
    /// </summary>
    /// <param name="targets"></param>
    private void _OnFX(List<Hero> targets)
    {
        StartCoroutine(_ApplyFX(targets));
    }
    /// <summary>
    /// ����Ӣ����Ч�������Ч������ӳ����Ч��ʼչʾǰӳ
    /// </summary>
    private IEnumerator _ApplyFX(List<Hero> targets)
    {
        yield return StartCoroutine(WaitForSuperAction(_hitDelay, false));

        foreach (var tTarget in targets)
        {
            var target = this.ConfirmTarget(tTarget);
            // A target that no longer confirms ends the loop, so every later target in the list is
            // skipped too, not just this one.
            if (target == null) break;
            this.ApplyEffect(target);
            yield return StartCoroutine(WaitForSuperAction(_applyInterval));
        }
    }
}
