/*
 * Lets this skill switch to an alternate form when the caster carries a HuanCiChangeAnimation
 * component. With the component, the cooldown, animation, effect and timings come from it. Attack
 * copies its effect settings into private fields; after its delay, _OnFX builds an optional effect
 * near the caster and _ApplyFX applies the skill effect to each target in turn. Without the
 * component, the skill falls back to the same sequential Liner projectile volley as ShootBall.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
/// <summary>
/// 技能二变身后专用
/// </summary>
public class ShootBallHuanCi : HeroAction {
  protected float _applyInterval { get { return layout.GetInt("applyInterval") * 0.01f; } }
  public string projectile { get { return layout.GetString("projectile"); } }
  public Vector3 fxOffset { get { return layout.GetVector3("fxOffset"); } }
  public bool isTrack { get { return layout.GetBool("isTrack"); } }

  private float _fxDelay { get { return layout.GetInt("fxDelay") * 0.01f; } }
  public float _flySpeed { get { return layout.GetInt("flySpeed") * 0.01f; } }

  /// <summary>
  /// The component's cd overrides the layout cooldown whenever it is present; a missing caster or
  /// component falls back to base.CD.
  /// </summary>
  public override float CD
  {
    get
    {
      if (mHero != null)
      {
        HuanCiChangeAnimation hcca = mHero.GetComponent<HuanCiChangeAnimation>();
        if (hcca != null) return hcca.cd;
      }
      return base.CD;
    }
  }

  protected override IEnumerator Attack(List<Hero> targets)
  {
    HuanCiChangeAnimation hcca = mHero.GetComponent<HuanCiChangeAnimation>();//魔法使的技能二发生变身
    if (hcca !=null )
    {
      // These fields are written only here and read by _OnFX and _ApplyFX, so they must be set
      // before the delayed _OnFX call below runs.
      _fx = hcca.fx;
      _fxOnTarget = hcca.fxOnTarget;
      _fxOffset = hcca.fxOffset;
      _hitDelay = hcca.hitDelay;
      StartCoroutine(WaitForSuperAction(hcca.delay, _OnFX, targets));//进入下一次行为
      _SuperActionPause(targets);
      yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(hcca.animation, false)));//修改动作
    }
    else
    {
      StartCoroutine(_Shoot(targets));
        _SuperActionPause(targets);
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
    }
  }

  /// <summary>
  /// 定时发射飞行法师魔法盾
  /// </summary>
  /// <param name="targets"></param>
  /// <returns></returns>
  private IEnumerator _Shoot(List<Hero> targets)
   {
    yield return StartCoroutine(WaitForSuperAction(_fxDelay));
    if (!forceQuit)
    {
      for (int i = 0; i < targets.Count; i++)
      {
        // AI死亡或行动结束，终止行为
        Hero target = ConfirmTarget(targets[i]);
        if (target == null) break;

        Vector3 offset = fxOffset;
        if (mHero.isFacingRight == false)
        {
          offset.x *= -1;
        }
        MatchObject mo = _BuildMFX(projectile);
        MatchManager.instance.AddMatchObject(mo);
        mo.position = mHero.position + offset;
        Liner liner = mo.AddComponent<Liner>();
        liner.Init(this);
        liner.MoveTo(target, isTrack, _flySpeed);
        yield return StartCoroutine(WaitForSuperAction(_applyInterval));
        if (forceQuit) break;
      }
    }
  }

  /// <summary>
  /// Cached from HuanCiChangeAnimation on each transformed attack; they keep the previous attack's
  /// values until the next one overwrites them.
  /// </summary>
  private string _fx;
  private bool _fxOnTarget;
  private Vector3 _fxOffset;
  private float _hitDelay;/// <summary>
                            /// 魔法发射延迟时间
                            /// </summary>
                            /// <param name="targets"></param>
  protected void _OnFX(List<Hero> targets)
  {
    //魔法使需要使用的策划填写的配置
    if (string.IsNullOrEmpty(_fx) == false && _fxOnTarget == false)
    {
      // With _fxOnTarget false, a single effect is built once near the caster; with it true,
      // _ApplyFX builds one per target instead.
      Vector3 offset = _fxOffset;
      if (mHero.isFacingRight == false) offset.x *= -1;

      _BuildDMoveEffect(_fx, mHero.position + offset);//可以按照设置发射魔法阵
    }

    StartCoroutine(_ApplyFX(targets));
  }

  ///<summary>
  /// 魔法发射流程
  ///</summary>
  protected virtual IEnumerator _ApplyFX(List<Hero> targets)
  {
    yield return StartCoroutine(WaitForSuperAction(_hitDelay));

    if (forceQuit == false)
    {
      foreach (var tTarget in targets)
      {
        Hero target = ConfirmTarget(tTarget);

        // Stops at the first rejected target, so later targets in the list get neither the effect
        // nor the visual.
        if (target == null) break;

        if (string.IsNullOrEmpty(_fx) == false && _fxOnTarget == true)
        {
          Vector3 offset = _fxOffset;
          if (mHero.isFacingRight == false) offset.x *= -1;

          _BuildDMoveEffect(_fx, target.position + offset, target, EffectPos.chest);//可以按照设置发射魔法阵
        }
        ApplyEffect(target);

        yield return StartCoroutine(WaitForSuperAction(_applyInterval));
        if (forceQuit) break;
      }
    }
  }
}
