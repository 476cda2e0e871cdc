/*
 * Charges the caster along x toward a configured destination and knocks back each living opponent
 * it passes. Attack first checks that the caster has at least one ally. After the effect delay it
 * starts RushToTarget, which moves the caster each frame with a step that grows over time and
 * launches a Ballistic on any opponent within range. The hero's state is set to rush while
 * charging and back to std when the loop ends, and padBody is held true only for the charge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单体冲锋
/// </summary>
public class RushAndHit : HeroAction {
  public EffectPos FxPos { get { return (EffectPos)layout.GetEnum("FxPos"); } }
  public float _hight { get { return layout.GetFloat("_hight"); } }
  public float _flySpeed { get { return layout.GetFloat("_flySpeed"); } }
  public string _rushFx { get { return layout.GetString("_rushFx"); } }
  public string _hitFx { get { return layout.GetString("_hitFx"); } }

  /// <summary>
  /// Layout integers are stored in hundredths, so a stored 150 becomes 1.5 units.
  /// </summary>
  private float _distance { get { return layout.GetInt("_distance") * 0.01f; } }
  public float _fxDelay { get { return layout.GetInt("_fxDelay") * 0.01f; } }
  public float _speed { get { return layout.GetInt("_speed") * 0.01f; } }
  public float _hitDistance { get { return layout.GetInt("_hitDistance") * 0.01f; } }
  public Vector3 _rushTarget { get { return layout.GetVector3("_rushTarget"); } }
  private float speed;


  protected override IEnumerator Attack( List<Hero> targets ) {
    speed = _speed;
    if ( !forceQuit ) {
      List<Hero> _targets = new List<Hero>();
      // Counts heroes on the caster's own side, the caster included, so a count of one means it
      // stands alone and the charge is skipped.
      Hero.allHeros.ForEach( ( h ) => {
        if ( mHero.isRealMine && h.isRealMine ) _targets.Add( h );
        else if ( !mHero.isRealMine && !h.isRealMine ) _targets.Add( h );
      } );
      if ( _targets.Count <= 1 ) {
        yield return null;
        Debug.LogError( "只有白牛一人，不发动冲锋" );
        yield break;
      }

      // The rush only starts when targets is non-empty; the opponents hit during the charge are
      // gathered again in RushToTarget from all heroes.
      if ( targets.Count > 0 ) {
        mHero.state = HeroState.rush;
        StartCoroutine( WaitForSuperAction( _fxDelay, _OnFX, targets ) );
        _SuperActionPause( targets );
      }
    }
  }

  private void _OnFX( List<Hero> targets ) {
    StartCoroutine( RushToTarget( targets[0] ) );
  }

  IEnumerator RushToTarget( Hero target ) {
    var hasEnermy = false;
    Vector3 _toPosition;
    if ( mHero.isRealMine ) {
      _toPosition = _rushTarget;
      speed = _speed;
    } else {
      // For the other side the destination x is mirrored, so a configured x of 8 becomes -8. The
      // negated speed does not change the step size, because the movement step uses its absolute
      // value.
      _toPosition = new Vector3( _rushTarget.x, _rushTarget.y, _rushTarget.z );
      _toPosition.x = -_rushTarget.x;
      speed = _speed * -1;
    }

    mHero.padBody = true;
    mHero.SetAnimation( mHeroAnimation );
    var mHeroPos = mHero.matchObject.position;
    var time = 0f;
    List<Hero> targets = new List<Hero>();
    // Opponents are those on the other side that are not dead when the charge starts; ones that
    // die later stay in the list and are skipped in the hit loop.
    Hero.allHeros.ForEach( ( h ) => {
      if ( mHero.isRealMine && !h.isRealMine && h.state != HeroState.dead ) targets.Add( h );
      else if ( !mHero.isRealMine && h.isRealMine && h.state != HeroState.dead ) targets.Add( h );
    } );

    var fxId = mHero.AddHeroFX( _rushFx, FxPos );
    // The charge ends when the caster is within 1 unit of the destination x, dies, is force-quit,
    // or no listed opponent is still alive.
    while ( Mathf.Abs( mHeroPos.x - _toPosition.x ) > 1f && mHero.state != HeroState.dead && !forceQuit && targets.Exists( h => h.state != HeroState.dead ) ) {
      if ( targets.Count > 0 ) {

        time += MatchManager.instance.deltaTime;
        if ( !HeroAction.isAnyPausing && !forceQuit ) {
          // time accumulates every frame, so each step is speed times total elapsed time and the
          // charge accelerates: with _speed 5 and a deltaTime of 0.02 the steps are 0.1, 0.2, 0.3
          // units.
          mHeroPos.x = Mathf.MoveTowards( mHeroPos.x, _toPosition.x, Mathf.Abs( speed * time ) );
          mHero.matchObject.position = mHeroPos;
        } else {
          // While any action is pausing, the position is written back unchanged, so the caster
          // holds still but time keeps growing.
          mHeroPos.x = mHeroPos.x;
          mHero.matchObject.position = mHeroPos;
        }

        for ( int i = targets.Count - 1; i >= 0; i-- ) {
          Hero tTarget = ConfirmTarget( targets[i] );
          if ( tTarget == null || tTarget == mHero || tTarget.state == HeroState.dead ) continue;
          // A target is hit only while within _distance on x and while canMove is false; setting
          // canMove true before launching keeps this loop from launching it again while the flag
          // stays true.
          if ( Mathf.Abs( mHero.matchObject.position.x - tTarget.matchObject.position.x ) < _distance && !tTarget.canMove ) {
            Vector3 targetPos = new Vector3();
            tTarget.canMove = true;
            if ( tTarget.isRealMine ) {
              // Real-mine targets land at x = -_hitDistance and others at +_hitDistance, keeping
              // their own y and z unless canUp forces y to 0.
              targetPos = new Vector3( -_hitDistance, tTarget.matchObject.position.y, tTarget.matchObject.position.z );
            } else {
              targetPos = new Vector3( _hitDistance, tTarget.matchObject.position.y, tTarget.matchObject.position.z );
            }
            if ( tTarget.canUp ) targetPos.y = 0;
            var ballistic = tTarget.matchObject.AddComponent<Ballistic>();
            ballistic.Init( this );
            ballistic.Shoot( tTarget, targetPos , 20f , 2f , 3600f , 0 , 0 , null );
            tTarget.AddHeroFX( hitFX, EffectPos.feet );
            MatchManager.instance.match.PushEffects( this , new List<Hero>() { tTarget } , 100 , mHero.randomIndex );
          }
        }
      }
      yield return null;
    }
    // Reached on each way out of the loop, including death or forceQuit, so the rush state and
    // padBody are cleared.
    mHero.state = HeroState.std;
    mHero.padBody = false;
  }

}
