/*
 * Sends one straight-line projectile at a single target from a configured start point. After the
 * effect delay, _OnFX works out the start and end points, mirrored by facing, and gives a Liner a
 * speed of distance divided by flyTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootLiner : HeroAction {

  public string projectile { get { return layout.GetString("projectile"); } }
  private float _fxDelay { get { return layout.GetInt("fxDelay") * 0.01f; } }

  public Vector3 from { get { return layout.GetVector3("from"); } }
  private float _distance { get { return layout.GetInt("distance") * 0.01f; } }
  private float _flyTime { get { return layout.GetInt("flyTime") * 0.01f; } }


  protected override IEnumerator Attack( List<Hero> targets ) {
    if ( targets.Count > 1 ) {
      Debug.LogError( "大哥，ShootLiner不支持多体施法" );
    }
    StartCoroutine( WaitForSuperAction( _fxDelay, _OnFX, targets[0] ) );
    _SuperActionPause( targets );
    yield return StartCoroutine( WaitForSuperAction( mHero.SetAnimation( mHeroAnimation, false ) ) );
  }

  private void _OnFX(Hero target) {
    int dirx = 1;
    if ( mHero.isFacingRight == false ) dirx = -1;

    Vector3 _from = Vector3.zero;
    Vector3 _to = Vector3.zero;
    if ( layout.GetBool( "isOrigin" ) ) {
      // With isOrigin the start is the layout point itself, not offset by the caster; multiplying
      // the whole vector by dirx also negates its y and z when facing left. The end x stops at the
      // target if the target is closer than distance.
      _from = dirx * from;
      _to = _from;
      if ( mHero.isFacingRight == true ) {
        _to.x = Mathf.Min( _from.x + dirx * _distance, target.position.x );
      } else {
        _to.x = Mathf.Max( _from.x + dirx * _distance, target.position.x );
      }
    } else {
      _from = mHero.position + dirx * from;
      _to = _from;
      _to.x += dirx * _distance;
    }

    if ( string.IsNullOrEmpty( projectile ) ) {
      Log.Error( mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有包含投射物" );
    } else {
      MatchObject mo = _BuildMFX( projectile );
      MatchManager.instance.AddMatchObject( mo );
      mo.position = _from;
      var liner = mo.AddComponent<Liner>();
      liner.Init( this );
      liner.MoveTo( target, _to, _distance / _flyTime );
    }
  }
}
