/*
 * Pauses and resumes a move effect's particle systems whenever a hero action pause happens. It
 * subscribes to the static HeroAction pause events when its MoveEffect is reset and unsubscribes
 * when the MoveEffect is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

[RequireComponent(typeof(MoveEffect))]
public class ParticleMoveEffect : Repeater
{
    private MoveEffect _mover;
    
    void Awake()
    {
        _mover = GetComponent<MoveEffect>();
        if( _mover != null)
        {
            _mover.onHeroActionResetHandler += _mover_onHeroActionResetHandler;
            _mover.onHeroActionClearHandler += _mover_onHeroActionClearHandler;
        }
        else
        {
            Debug.LogError(gameObject.name + " 未绑定MoveEffect脚本");
        }
    }

    void _mover_onHeroActionClearHandler ()
    {
        HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
    }

    void _mover_onHeroActionResetHandler ()
    {
        HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause += HeroAction_afterAnyPause;
    }

    void HeroAction_afterAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
    {
        // Particles resume only when no pause remains active. Play(true) resumes the root system
        // together with its children.
        if(HeroAction.isAnyPausing) return;

        if(particleSystem != null)
        {
            // Only paused systems are resumed, so systems that were not paused are not started
            // here.
            if(particleSystem.isPaused) particleSystem.Play(true);
        }else
        {
            foreach(ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            {
                if(ps.isPaused) ps.Play(true);
            }
        }
    }

    void HeroAction_beforeAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
    {
        // Particles keep running when this effect's own action is the one pausing, or when that
        // action is a super action on the attacker's team.
        if(_mover.mHeroAction.isPausing) return;
        if (_mover.mHeroAction.isSuperAction && _mover.mHeroAction.mHero.realTeamID == attacker.realTeamID) return;

        // A root system is paused together with its children. Without a root system, each child
        // system is paused on its own.
        if(particleSystem != null)
        {
            if(particleSystem.isPlaying) particleSystem.Pause(true);
        }else
        {
            foreach(ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            {
                if(ps.isPlaying) ps.Pause();
            }
        }
    }
}
