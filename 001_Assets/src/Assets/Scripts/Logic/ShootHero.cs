/*
 * Throws each target hero itself along a ballistic arc away from its side and holds it out of
 * action meanwhile. _ToFX removes duplicate targets, puts a CannotAction effect on each and waits
 * the effect delay. It then launches targets one by one with _OnFX, handing each its CannotAction
 * to Ballistic. On forceQuit it removes the CannotAction from every target not yet launched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootHero : HeroAction {
  protected float _applyInterval { get { return layout.GetInt("applyInterval") * 0.01f; } }
    
  private float _fxDelay { get { return layout.GetInt("fxDelay") * 0.01f; } }
  private float _flySpeed { get { return layout.GetInt("flySpeed") * 0.01f; } }
  private float _flyHeight { get { return layout.GetInt("flyHeight") * 0.01f; } }
  private float _distance { get { return layout.GetInt("distance") * 0.01f; } }

  /// <summary>
  /// hitArea is in hundredths, so the default 100 gives 1 unit.
  /// </summary>
  private float _hitArea { get { return hitArea * 0.01f; } }
  public int hitArea = 100;

  private const float _battleScreenWidth = 10.5f;

  protected override IEnumerator Attack( List<Hero> targets ) {
    StartCoroutine( _ToFX( targets ) );
    _SuperActionPause(targets);
    yield return StartCoroutine( WaitForSuperAction( mHero.SetAnimation( mHeroAnimation, false ) ) );
  }

  private IEnumerator _ToFX( List<Hero> targets ) {
    var ts = new List<Hero>();
    foreach ( var target in targets ) {
      if ( !ts.Contains( target ) ) ts.Add( target );
    }

    if ( targets.Count != ts.Count ) Debug.LogError( "大哥，AssaultTarget不能对同一英雄多次施法" );
    foreach ( var t in ts ) t.AddEffect<CannotAction>();

    yield return StartCoroutine( WaitForSuperAction( _fxDelay ) );
    if ( forceQuit ) {
      foreach ( var t in ts ) MatchBehavior.Destroy( t.GetComponent<CannotAction>() );
      yield break;
    }

    foreach ( var t in ts ) {
      if ( forceQuit ) {
        MatchBehavior.Destroy( t.GetComponent<CannotAction>() );
      } else {
        _OnFX( t, t.GetComponent<CannotAction>() );
        yield return StartCoroutine( WaitForSuperAction( _applyInterval ) );
      }
    }
  }

  private void _OnFX(Hero target, CannotAction unreachable) {
    // Real-mine targets are pushed toward negative x and others toward positive x, then clamped to
    // ±10.5: a target at x 9 pushed by 3 lands at 10.5, not 12.
    int _flyby = target.isRealMine ? -1 : 1;
    Vector3 targetPos = target.matchObject.position;
    targetPos.x += _flyby * _distance;
    targetPos.x = targetPos.x <= -_battleScreenWidth ? -_battleScreenWidth : targetPos.x;
    targetPos.x = targetPos.x >= _battleScreenWidth ? _battleScreenWidth : targetPos.x;
    if ( target.canUp ) targetPos.y = 0;
    var ballistic = target.matchObject.AddComponent<Ballistic>();
    ballistic.Init(this);
    ballistic.Shoot(mHero, targetPos, _flySpeed, _flyHeight, 3600, 1, _hitArea, unreachable);
  }
}
