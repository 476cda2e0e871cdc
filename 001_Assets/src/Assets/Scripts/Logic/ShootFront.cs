/*
 * Fires a burst of arcing projectiles straight ahead of the caster at a single target. After the
 * effect delay, _OnFX starts _Shoot, which launches a level-scaled number of BallisticProjectiles
 * spaced by interval. Each one is aimed at a point distance units in front of its spawn position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootFront : HeroAction {
  public string projectile { get { return layout.GetString("projectile"); } }
  private float _fxDelay { get { return layout.GetInt("fxDelay") * 0.01f; } }
  public Vector3 fxOffset { get { return layout.GetVector3("fxOffset"); } }
  private float _distance { get { return layout.GetInt("distance") * 0.01f; } }

  public int baseQuantity { get { return layout.GetInt("baseQuantity"); } }//基础抛射体数量
  public float quantityByLv { get { return layout.GetInt("quantityByLv"); } }//每级抛射体数量
  private float _interval { get { return layout.GetInt("interval") * 0.01f; } }

  private IEnumerator _Shoot(Hero target) {
    // With baseQuantity 3, quantityByLv 1 and levelIndex 2, the burst is 5 shots; any fractional
    // part of the per-level product is dropped.
    var quantity = baseQuantity + (int)(quantityByLv * levelIndex);
    for (var i = 0; i < quantity; ++i) {
      // Each later shot gets a larger time and height offset: shots 0, 1 and 2 get (0,0), (10,5)
      // and (20,10).
      _ShootArrow(target, 10 * i, 5 * i);//后面参数抛射高度
      yield return StartCoroutine(WaitForSuperAction(_interval));
      if (forceQuit) break;
    }
    yield return null;
  }

  private void _ShootArrow(Hero target, int timeOffset, int heightOffset) {
    Vector3 fxPos = fxOffset;
    if (mHero.isFacingRight == false) fxPos.x *= -1;

    var _from = mHero.position + fxPos;
    var _to = _from;
    _to.x += mHero.isFacingRight ? _distance : -_distance;

    if (string.IsNullOrEmpty(projectile)) {
      Log.Error(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有包含投射物");
      return;
    } else {
      MatchObject mo = _BuildMFX(projectile);//包含投射物
      MatchManager.instance.AddMatchObject(mo);
      mo.position = _from;
      var ballistic = mo.AddComponent<BallisticProjectile>();
      ballistic.Init(this);
      ballistic.Shoot(mHero, target, _to, timeOffset, heightOffset);
    }
  }

  protected override IEnumerator Attack( List<Hero> targets ) {    
    if ( targets.Count > 1 ) {
      Debug.LogError ("大哥，ShootFront不支持多体施法");
    }
    // Only targets[0] is used, so the list must hold at least one hero.
    StartCoroutine( WaitForSuperAction( _fxDelay, _OnFX, targets[0] ) );
    _SuperActionPause( targets );
    yield return StartCoroutine( WaitForSuperAction( mHero.SetAnimation( mHeroAnimation, false ) ) );
  }

  private void _OnFX(Hero target) {
    StartCoroutine(_Shoot(target));
  }

}
