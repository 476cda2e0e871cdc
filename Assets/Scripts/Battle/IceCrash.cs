/*
 * Drives a charge-and-release attack. Attack pauses the fight for the super action, plays the
 * prepare animation and checks every 0.1 s of match time until Excute sets the flag, the charge
 * limit is reached, the action is quit, the hero dies or no target is alive. The time charged sets
 * the damage magnify for every hit. _Hit runs as its own coroutine, started after the hit delay,
 * while Attack waits on the strike animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Ice crash: a super action that charges (prepare animation) until the player strikes (SuperSkillCmd → Excute) or the
// charge time (maxJuqiTime, 1/100 s) runs out, then hits the confirmed targets one after another; a longer charge
// hits harder (magnify 100..200).
public class IceCrash : HeroAction
{
    public HeroAnimation mPrepareAniamtion { get { return (HeroAnimation)layout.GetEnum("mPrepareAniamtion"); } }
    public int maxJuqiTime { get { return layout.GetInt("maxJuqiTime"); } }
    public string fx { get { return layout.GetString("fx"); } }
    private float _hitDelay { get { return layout.GetInt("hitDelay") * 0.01f; } }
    private float _applyInterval { get { return layout.GetInt("applyInterval") * 0.01f; } }

    private bool _canExcute;
    private float _passedTime;

    public bool canExcute
    {
        get { return _canExcute; }
    }

    public void Excute()
    {
        _canExcute = true;
    }

    protected override IEnumerator Attack(List<Hero> targets)
    {
        // Auto and replay fights strike at once, so their charge stays 0 and magnify stays 100.
        _canExcute = mHero.dotaProxy.isAuto || mHero.dotaProxy.isReplay;
        _passedTime = 0;
        _SuperActionPause(targets);
        mHero.SetAnimation(mPrepareAniamtion, false);
        while (!_canExcute && !forceQuit && mHero.state != HeroState.DIE && targets.Exists(h => h.state != HeroState.DIE))
        {
            yield return StartCoroutine(WaitForSuperAction(0.1f, false));
            _passedTime += 0.1f;
            // _passedTime counts seconds while maxJuqiTime counts 1/100 s, hence the factor 100.
            if (_passedTime * 100 >= maxJuqiTime) { _canExcute = true; }
        }
        if (mHero.state == HeroState.DIE || forceQuit) { yield break; }
        // Example: maxJuqiTime 300 with 1.5 s charged gives 100 + 150*100/300 = 150, and a full
        // charge gives 200. A zero limit keeps 100 and never divides by zero.
        int magnify = maxJuqiTime > 0 ? 100 + (int)(Mathf.Clamp(_passedTime * 100, 0, maxJuqiTime) * 100 / maxJuqiTime) : 100;
        StartCoroutine(WaitForSuperAction(_hitDelay, delegate(List<Hero> hs) { StartCoroutine(_Hit(hs, magnify)); }, targets, false));
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), false));
    }

    private IEnumerator _Hit(List<Hero> targets, int magnify)
    {
        foreach (Hero tTarget in targets)
        {
            Hero target = ConfirmTarget(tTarget);
            // A null confirmed target ends the remaining hits, while a dead one is only skipped.
            if (target == null) { break; }
            if (target.state == HeroState.DIE) { continue; }
            if (!string.IsNullOrEmpty(fx))
            {
                _BuildDMoveEffect(fx, target.position, target, EffectPos.root);
            }
            ApplyEffect(target, magnify);
            yield return StartCoroutine(WaitForSuperAction(_applyInterval, false));
        }
    }
}
