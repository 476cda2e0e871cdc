/*
 * Runs a standing summon skill whose visual and damage steps are scheduled separately. Attack
 * starts two independent delayed callbacks, _OnFX after _fxDelay and summond after summonDelay,
 * then pauses and waits for the cast animation. _OnFX may spawn one persistent FX at the caster,
 * remembered in fxID so RecyleFx can remove it, and then hits the targets one by one. summond
 * applies the non-hit partial effects to the first target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandThereSummond : HeroAction {

    /// <summary>
    /// վ���׶��ٻ���---�ٻ����������ٻ�
    /// </summary>
    public float summonDelay { get { return layout.GetInt("summonDelay") * .01f; } }
    public bool mustApplyMaxPreferredCount { get { return layout.GetBool("mustApplyMaxPreferredCount"); } }
    protected float _applyInterval { get { return layout.GetInt("applyInterval") * .01f; } }
    protected float _hitDelay { get { return layout.GetInt("hitDelay") * .01f; } }
    protected float _fxDelay { get { return layout.GetInt("fxDelay") * .01f; } }
    public string fx { get { return layout.GetString("fx"); } }
    public bool fxOnTarget { get { return layout.GetBool("fxOnTarget"); } }
    public Vector3 fxOffset { get { return layout.GetVector3("fxOffset"); } }
    public bool isFxFollowTargetHero { get { return layout.GetBool("isFxFollowTargetHero"); } }
    public bool isFxCreateBySelfPos { get { return layout.GetBool("isFxCreateBySelfPos"); } }
    public bool isJinZhan { get { return layout.GetBool("isJinZhan"); } }// ����

    /// <summary>
    /// Set by _OnFX from MatchManager.fxID and read by RecyleFx; a second _OnFX call overwrites it,
    /// so only the latest caster FX can be removed.
    /// </summary>
    public int fxID;

    protected void _OnFX(List<Hero> targets)
    {
        if (!string.IsNullOrEmpty(fx) && !fxOnTarget) 
        {
			Vector3 offset = fxOffset;
			if (!mHero.isFacingRight) offset.x *= -1;
			fxID = MatchManager.instance.fxID;
			MatchManager.instance.PushFrameData(new FMFXBirth(fxID, this, fx, mHero.position + offset));
		}

        StartCoroutine(_ApplyFX(targets));
    }
    /// <summary>
    /// Ч���������ʾ֮��һֱ��ʾ��ֱ������RecyleFx�����ŵ������Ч
    /// </summary>
    public void RecyleFx()
    {
        MatchManager.instance.PushFrameData(new FFXDie(fxID));
    }

    protected virtual IEnumerator _ApplyFX(List<Hero> targets)
    {
        yield return StartCoroutine(WaitForSuperAction(_hitDelay));
        if (!forceQuit)
        {
            foreach (var tTarget in targets)
            {
                // With this flag set, a dead target ends the whole loop before ConfirmTarget is
                // even asked.
                if (isJinZhan && tTarget.state == HeroState.DEAD) break;
                var target = ConfirmTarget(tTarget);
                if (target == null) break;
                if (!string.IsNullOrEmpty(fx) && fxOnTarget)
                {
                    Vector3 offset = fxOffset;
                    if (!mHero.isFacingRight) offset.x *= -1;
                    // The effect starts at the caster or at the target, plus the mirrored offset,
                    // and then either follows the target or stays on the ground.
                    if (isFxCreateBySelfPos)
                        _BuildDMoveEffect(fx, mHero.position + offset, target, isFxFollowTargetHero ? EffectPos.FOLLOW : EffectPos.GROUND);
                    else
                        _BuildDMoveEffect(fx, target.position + offset, target, isFxFollowTargetHero ? EffectPos.FOLLOW : EffectPos.GROUND);
                }

                ApplyEffect(target);
                yield return StartCoroutine(WaitForSuperAction(_applyInterval, !mustApplyMaxPreferredCount));
                // Unless mustApplyMaxPreferredCount is set, a force-quit during the wait drops the
                // remaining targets.
                if (!mustApplyMaxPreferredCount && forceQuit) break;
            }
        }
    }

    protected override IEnumerator Attack(List<Hero> targets)
    {
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets));
        StartCoroutine(WaitForSuperAction(summonDelay, summond, targets));
        _SuperActionPause(targets);
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
    }

    private void summond(List<Hero> targets)
    {

        if (partialHitEffect != null)
        {
            foreach (var hitEffect in partialHitEffect)
            {
                if (!hitEffect.isHitEffect)
                {
                    // Only effects not flagged as hit effects are applied here, and only to
                    // targets[0], which must exist.
                    if(hitEffect.IsApplicable(mHero, targets[0]))
                      hitEffect.Apply(mHero, targets[0]);
                }
            }
        }
    }

    private bool _isArrange(Hero target)
    {
        SimpleAI ai = mHero.GetComponent<SimpleAI>();
        int range=ai.GetActionRange();
        // A non-positive AI range falls back to attackDistance. Positions are scaled by 100 to
        // match, so x 1.0 and x 3.5 give 250, which is inside a range of 300.
        if (range<=0) range= mHero.attackDistance;
        // ʩ����
        bool isArrangement = Mathf.Abs(mHero.matchObject.position.x - target.matchObject.position.x) * 100f < range;
        return isArrangement;

    }
}
