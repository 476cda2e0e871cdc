/*
 * Casts in place and applies the skill effect to each target in turn, with optional spell effects.
 * Attack schedules _OnFX after the effect delay. _OnFX can emit one caster-side effect through
 * frame data and remember its ID for RecyleFx. _ApplyFX then waits hitDelay and, for each target,
 * builds an optional effect, applies the skill effect and waits applyInterval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StandThere : HeroAction {

  public bool mustApplyMaxPreferredCount { get { return layout.GetBool("mustApplyMaxPreferredCount"); } }
  protected float _applyInterval { get { return layout.GetInt("applyInterval") * 0.01f; } }
  protected float _hitDelay { get { return layout.GetInt("hitDelay") * 0.01f; } }
  protected float _fxDelay { get { return layout.GetInt("fxDelay") * 0.01f; } }
  public string fx { get { return layout.GetString("fx"); } }
  public bool fxOnTarget { get { return layout.GetBool("fxOnTarget"); } }
  public Vector3 fxOffset { get { return layout.GetVector3("fxOffset"); } }
  public bool isFxFollowTargetHero { get { return layout.GetBool("isFxFollowTargetHero"); } }
  public bool isFxCreateBySelfPos { get { return layout.GetBool("isFxCreateBySelfPos"); } }//特效创建位置是否以自己位置为参考

  public bool isJinZhan { get { return layout.GetBool("isJinZhan"); } }//判断是否进展是否中断
  public int fxID;

  protected void _OnFX(List<Hero> targets) {
    if (string.IsNullOrEmpty(fx) == false && fxOnTarget == false) {
      Vector3 offset = fxOffset;
      if (mHero.isFacingRight == false) offset.x *= -1;
      // The ID is read from MatchManager and kept in fxID so RecyleFx can later push an FFXDie for
      // the same effect; a later cast overwrites it.
      fxID = MatchManager.instance.fxID;//特效ID
      MatchManager.instance.PushFrameData(new FMFXBirth(fxID, this, fx, mHero.position + offset));//可有可无
    }

    StartCoroutine(_ApplyFX(targets));
  }

  /// <summary>
  /// 回收整体特效
  /// </summary>
  public void RecyleFx()
  {
    MatchManager.instance.PushFrameData(new FFXDie(fxID));
  }

  protected virtual IEnumerator _ApplyFX(List<Hero> targets) {
    //先播放魔法阵
    yield return StartCoroutine(WaitForSuperAction(_hitDelay));//只播放一次，流程
    if (forceQuit == false) {
      foreach (var tTarget in targets) 
      {
        // With isJinZhan, a target that is already dead ends the whole sequence, before
        // ConfirmTarget is consulted.
        if (isJinZhan && tTarget.state == HeroState.dead) break;
        Hero target = ConfirmTarget(tTarget);

        if (target == null) break;

        if (string.IsNullOrEmpty(fx) == false && fxOnTarget == true) {
          Vector3 offset = fxOffset;
          if (mHero.isFacingRight == false) offset.x *= -1;
          if (isFxCreateBySelfPos) {
            _BuildDMoveEffect(fx, mHero.position + offset, target, isFxFollowTargetHero ? EffectPos.chest : EffectPos.root);
          } else {
            _BuildDMoveEffect(fx, target.position + offset, target, isFxFollowTargetHero ? EffectPos.chest : EffectPos.root);
          }
        }
        ApplyEffect(target);//添加效果

        // When mustApplyMaxPreferredCount is set, the wait gets false and forceQuit no longer
        // breaks the loop, so the remaining targets still receive the effect unless one is
        // rejected.
        yield return StartCoroutine(WaitForSuperAction(_applyInterval, !mustApplyMaxPreferredCount));
        if (mustApplyMaxPreferredCount == false && forceQuit) break;
      }
    }
  }

  protected override IEnumerator Attack( List<Hero> targets ) {
    var oppHero = new List<Hero>();
    Hero.allHeros.ForEach( h => {
      if ( h.teamID != mHero.teamID ) oppHero.Add( h );
    } );

    // With no opponent, the method waits one frame and then proceeds with the cast anyway.
    if ( oppHero.Count == 0 ) {
      yield return null;
    }

    StartCoroutine( WaitForSuperAction( _fxDelay, _OnFX, targets ) );
    _SuperActionPause( targets );
    yield return StartCoroutine( WaitForSuperAction( mHero.SetAnimation( mHeroAnimation, false ) ) );
  }

  private bool _isArrange(Hero target) {
    SimpleAI ai = mHero.GetComponent<SimpleAI>();
    int actionRange = ai.GetActionRange();
    if (actionRange <= 0) actionRange = mHero.attackDistance;
    // Distances are compared in hundredths: heroes 1.5 units apart give 150, which is inside an
    // actionRange of 200. A non-positive AI range falls back to attackDistance.
    bool isArrange = Mathf.Abs(mHero.matchObject.position.x - target.matchObject.position.x) * 100 < actionRange;
    return isArrange;
  }

}
