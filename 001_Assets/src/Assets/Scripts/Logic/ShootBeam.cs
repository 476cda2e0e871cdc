/*
 * Draws a beam from the caster to each target in turn and applies the effect after a hit delay.
 * Attack schedules _OnFX after the effect delay. For each target, _ApplyFX builds the beam effect,
 * schedules ApplyEffect after hitDelay without waiting for it, and waits applyInterval before the
 * next target.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ShootBeam : HeroAction {
  protected float _applyInterval { get { return layout.GetInt("applyInterval") * 0.01f; } }
  public string beamFX { get { return layout.GetString("beamFX"); } }

  private float _fxDelay { get { return layout.GetInt("fxDelay") * 0.01f; } }
  public float _hitDelay { get { return layout.GetInt("hitDelay") * 0.01f; } }

  protected override IEnumerator Attack( List<Hero> targets ) {
    StartCoroutine( WaitForSuperAction( _fxDelay, _OnFX, targets ) );
    _SuperActionPause( targets );
    yield return StartCoroutine( WaitForSuperAction( mHero.SetAnimation( mHeroAnimation, false ) ) );
  }

  /// <summary>
  /// 魔法发射延迟时间
  /// </summary>
  /// <param name="targets"></param>
  private void _OnFX( List<Hero> targets ) {
    StartCoroutine( _ApplyFX( targets ) );
  }

  ///<summary>
  /// 魔法发射流程
  ///</summary>
  private IEnumerator _ApplyFX( List<Hero> targets ) {
    foreach ( var tTarget in targets ) {
      Hero target = ConfirmTarget( tTarget );
      if ( target == null ) break;

      _BuildDMoveEffect( beamFX, mHero.position, target.position );
      // Runs independently, so with a hitDelay longer than applyInterval several hits can be
      // pending at once.
      StartCoroutine(WaitForSuperAction(_hitDelay, ApplyEffect, target, false));

      yield return StartCoroutine( WaitForSuperAction( _applyInterval ) );
      if ( forceQuit ) break;
    }
  }
}
