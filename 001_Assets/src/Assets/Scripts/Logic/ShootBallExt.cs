/*
 * Runs a sequential projectile volley in which the last projectile differs. Each target gets a
 * Liner-driven projectile after the effect delay, but the final one is launched with the magnify
 * value. stunEffect is a public flag that _Shoot clears just before that last shot and sets again
 * when the volley is cancelled before it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootBallExt : HeroAction {
  protected float _applyInterval { get { return layout.GetInt("applyInterval") * 0.01f; } }
  public string projectile { get { return layout.GetString("projectile"); } }
  public Vector3 fxOffset { get { return layout.GetVector3("fxOffset"); } }
  public bool isTrack { get { return layout.GetBool("isTrack"); } }
  public bool stunEffect = true;//眩晕效果
  public int magnify { get { return layout.GetInt("magnify"); } }

  private float _fxDelay { get { return layout.GetInt("fxDelay") * 0.01f; } }
  public float _flySpeed { get { return layout.GetInt("flySpeed") * 0.01f; } }

  protected override IEnumerator Attack( List<Hero> targets ) {
    StartCoroutine( _Shoot( targets ) );
    _SuperActionPause( targets );
    yield return StartCoroutine( WaitForSuperAction( mHero.SetAnimation( mHeroAnimation, false ) ) );
  }

  private IEnumerator _Shoot( List<Hero> targets ) {
    yield return StartCoroutine( WaitForSuperAction( _fxDelay ) );
    if ( !forceQuit ) {
      for ( int i = 0; i < targets.Count; i++ ) {
        // AI死亡或行动结束，终止行为
        Hero target = ConfirmTarget( targets[i] );
        if ( target == null ) break;
        
        Vector3 offset = fxOffset;
        if ( mHero.isFacingRight == false ) {
          offset.x *= -1;
        }
        MatchObject mo = _BuildMFX( projectile );
        MatchManager.instance.AddMatchObject( mo );
        mo.position = mHero.position + offset;
        Liner liner = mo.AddComponent<Liner>();
        liner.Init( this );
        // Only the last index takes the magnified path: with three targets, indices 0 and 1 fly
        // normally and index 2 gets magnify. A single target is itself the last, so it is
        // magnified.
        if ( i != targets.Count - 1 ) {
          liner.MoveTo( target, isTrack, _flySpeed );
        } else {
          stunEffect = false;
          liner.MoveTo( target, isTrack, _flySpeed, magnify );
        }
        yield return StartCoroutine( WaitForSuperAction( _applyInterval ) );
        if ( forceQuit ) break;
      }
    } else {
      stunEffect = true;
    }
  }
  
}
