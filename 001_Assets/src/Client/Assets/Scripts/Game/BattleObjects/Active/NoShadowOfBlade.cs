/*
 * Hides the hero, then after a delay moves it next to each living enemy in turn, striking one
 * target per step, and finally returns it to where it started. Attack builds its own enemy list
 * and ignores the targets it is given. It schedules OnFx without waiting for it, so Attack ends
 * after one frame while the strikes go on. During the sequence the hero is marked Pausing and
 * holds an Exiled effect that leaves its object visible.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NoShadowOfBlade : HeroAction
{

    private EffectPos _attackFxPos
    {
        get { return (EffectPos)layout.GetEnum("_attackFxPos"); }
    }
    private string _attackFx
    {
        get { return layout.GetString("_attackFx");}
    }
    private float _hitTimer
    {
        get { return (float)layout.GetInt("_hitTimer") * 0.01f; }
    }

    public HeroAnimation AttackAnimation
    {
        get { return (HeroAnimation)layout.GetEnum("AttackAnimation"); }
    }

    private float _fxDelay
    {
        get { return layout.GetInt("_fxDelay") * 0.01f; }
    }

    private float _distance
    {
        get {return layout.GetInt("_distance") * 0.01f;}
    }
    protected override IEnumerator Attack(List<Hero> targets)
    {
        List<Hero> _targets = new List<Hero>();
        Hero.allHeros.ForEach(h => {
            // Enemies are heroes whose realTeamID differs from this hero's teamID and that are not
            // dead when Attack runs.
            if(h.realTeamID != mHero.teamID && h.state != HeroState.Dead){
                _targets.Add(h);
            }
        });

        StartCoroutine(WaitForSuperAction(_fxDelay,OnFx,_targets));

        yield return null;
    }
    private void OnFx(List<Hero> targets){
        mHero.SetAnimationActive(false);
        StartCoroutine(_shadowOfBlade(targets));
    }
    private IEnumerator _shadowOfBlade(List<Hero> targets){
        mHero.state = HeroState.Pausing;
        Exiled effect = mHero.AddEffect<Exiled>();
        effect.hideObject = false;
        Vector3 _curPos = mHero.position;
        int i = 0;
        bool _isOver = true;
        // Only a non-empty list enters the strike loop and the restore block after it.
        if(targets.Count != 0){
            while(_isOver){
                if(targets[i] != null){
                    // ConfirmTarget may return another hero or null. A null skips the strike but
                    // not the wait.
                    Hero tTarget = ConfirmTarget(targets[i]);
                    if(tTarget != null){
                        // Own-side heroes stand _distance to the right of the target and the other
                        // side to the left. TurnFace is called when the current facing points away
                        // from the target.
                        if(mHero.isRealMine){
                            if(mHero.isFacingRight){
                                mHero.TurnFace(true);
                            }
                            mHero.matchObject.position = tTarget.matchObject.position + Vector3.right * _distance;
                        }else{
                            if(!mHero.isFacingRight){
                                mHero.TurnFace(true);
                            }
                            mHero.matchObject.position = tTarget.matchObject.position + Vector3.left *_distance;
                        }
                        mHero.SetAnimationActive(true);
                        mHero.SetAnimation(AttackAnimation, false);
                        if(!string.IsNullOrEmpty(_attackFx)){	
                            tTarget.AddHeroFX(_attackFx,_attackFxPos, mHero);
                        }
                        MatchManager.instance.match.PushEffects(this, new List<Hero> { tTarget }, 100, mHero.randomIndex);
                    }
					
                }
                // The wait runs after every target, the last one included, so three targets give
                // three strikes and three _hitTimer waits.
                i++;
                if(i >= targets.Count){
                    _isOver = false;
                }
                yield return StartCoroutine(WaitForSuperAction(_hitTimer,false));
            }
            mHero.matchObject.position = _curPos;
            if(mHero.isRealMine){
                if(!mHero.isFacingRight){
                    mHero.TurnFace(true);
                }
            }
            // The new state comes from the Exiled effect's Change before the effect is removed.
            mHero.state = effect.Change(HeroState.Idle);
            effect.MyDestroy();
        }
		
		
    }
}
