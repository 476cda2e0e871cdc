/*
 * Freezes and resumes a move effect's Animator and legacy Animation components whenever a hero
 * action pause happens. It listens to the static HeroAction pause events only while its MoveEffect
 * is attached to an action: the MoveEffect's reset event subscribes the handlers and its clear
 * event removes them. Before a pause, the components are disabled. After a pause, they are enabled
 * again once no pause remains active.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

[RequireComponent(typeof(MoveEffect))]
public class AnimatorMoveEffect : Repeater
{
    private MoveEffect _mover;
    
    protected DotaProxy _dotaProxy
    {
        get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; }
    }
    
    void Awake()
    {
        _mover = GetComponent<MoveEffect>();
        if (_mover != null)
        {
            // Hooked once in Awake. Reset and clear must alternate, because two resets in a row
            // would subscribe the static handlers twice.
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
        // Pauses can overlap, so the components stay frozen until the last pause has ended.
        if (HeroAction.isAnyPausing) return;

        // Children are searched only when the root has no Animator. If the root has one, child
        // Animators are left as they are.
        Animator anim = GetComponent<Animator>();
        if (anim != null)
        {
            anim.enabled = true;
        }
        else
        {
            foreach (Animator a in GetComponentsInChildren<Animator>())
            {
                a.enabled = true;
            }
        }

        if (animation != null)
        {
            animation.enabled = true;
        }
        else
        {
            foreach (Animation t in GetComponentsInChildren<Animation>())
            {
                t.enabled = true;
            }
        }
    }

    void HeroAction_beforeAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
    {
        // Nothing is frozen when this effect's own action is the one pausing, or when that action
        // is a super action whose hero is on the attacker's team.
        if (_mover.mHeroAction.isPausing) return;
        if (_mover.mHeroAction.isSuperAction && _mover.mHeroAction.mHero.realTeamID == attacker.realTeamID) return;

        Animator anim = GetComponent<Animator>();
        if (anim != null)
        {
            anim.enabled = false;
        }
        else
        {
            foreach (Animator a in GetComponentsInChildren<Animator>())
            {
                a.enabled = false;
            }
        }

        // Same root-or-children rule as for the Animator: child Animations are touched only when
        // the root has none.
        if (animation != null)
        {
            animation.enabled = false;
        }
        else
        {
            foreach (Animation t in GetComponentsInChildren<Animation>())
            {
                t.enabled = false;
            }
        }
    }
}
