/*
 * Fires one BallisticProjectile per target in list order, spaced by interval. Attack schedules
 * _OnFX after the effect delay, and _Shoot calls _ShootArrow for each index. Later shots get
 * larger time and height offsets, 10 and 5 per index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootProjectile : HeroAction {
  public string projectile { get { return layout.GetString("projectile"); } }
  private float _fxDelay { get { return layout.GetInt("fxDelay") * 0.01f; } }

  private float _interval { get { return layout.GetInt("interval") * 0.01f; } }
  public Vector3 fxOffset { get { return layout.GetVector3("fxOffset"); } }

  protected override IEnumerator Attack( List<Hero> targets ) {
    StartCoroutine( WaitForSuperAction( _fxDelay, _OnFX, targets ) );
    _SuperActionPause( targets );
    yield return StartCoroutine( WaitForSuperAction( mHero.SetAnimation( mHeroAnimation, false ) ) );
  }

  private void _OnFX(List<Hero> targets) {
    StartCoroutine(_Shoot(targets));
  }

  private IEnumerator _Shoot( List<Hero> targets ) {
    for (var i = 0; i < targets.Count; ++i) {
      _ShootArrow(10 * i, 5 * i, targets[i]);
      yield return StartCoroutine(WaitForSuperAction(_interval));
      // Stops after the current shot once forceQuit is set.
      if (forceQuit) break;
    }
    yield return null;
  }

  private void _ShootArrow(int timeOffset, int heightOffset, Hero target) {
    Vector3 fxpos = new Vector3(fxOffset.x, fxOffset.y, fxOffset.z);
    if (mHero.isFacingRight == false) {
      fxpos = new Vector3(-fxOffset.x, fxOffset.y, fxOffset.z);
    }

    if (string.IsNullOrEmpty(projectile)) {
      Log.Error(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有包含投射物");      
    } else {
      MatchObject mo = _BuildMFX(projectile);
      MatchManager.instance.AddMatchObject(mo);
      // The offset is in hundredths, is mirrored in x when facing left, and is added to the
      // position set by _BuildMFX: an fxOffset of (50, 100, 0) adds (-0.5, 1, 0) for a left-facing
      // caster.
      mo.position += fxpos *0.01f;
      var ballistic = mo.AddComponent<BallisticProjectile>();
      ballistic.Init(this);
      ballistic.Shoot(mHero, target , timeOffset, heightOffset);
    }
  }

}
