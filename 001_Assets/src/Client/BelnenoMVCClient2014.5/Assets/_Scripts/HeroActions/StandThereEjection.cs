/*
 * Fires an ejection effect from a standing hero at the first target only. Attack starts _DoFX,
 * pauses for the super action and waits for the cast animation. _DoFX waits _fxDelay and then,
 * unless the action was force-quit, spawns the ejection at the hero's position with the target,
 * ejection type, rate and fly speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StandThereEjection : HeroAction {

    private EjectionType _ejectionType { get { return (EjectionType)layout.GetEnum("ejectionType"); } }
    private int _ejectionRate { get { return layout.GetInt("ejectionRate"); } }
    private float _flySpeed { get { return layout.GetInt("flySpeed")*.01f; } }
    private float _fxDelay { get { return layout.GetInt("fxDelay")*.01f; } }
    public float _hitDelay { get { return layout.GetInt("hitDelay") * .01f; } }
    public string ejection { get { return layout.GetString("ejection"); } }
    public bool isFormAttackerToTarget { get { return layout.GetBool("isFormAttackerToTarget"); } }
    public Vector3 fxOffset { get { return layout.GetVector3("fxOffset"); } }

    protected override IEnumerator Attack(List<Hero> targets)
    {
        // Only targets[0] is used, so the list must hold at least one hero.
        StartCoroutine(_DoFX(targets[0]));
        _SuperActionPause(targets);

        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
    }

    IEnumerator _DoFX(Hero target)
    {
        yield return StartCoroutine(WaitForSuperAction(_fxDelay));
        if( !forceQuit )
        {
            // The target is re-confirmed after the delay, and nothing is spawned if it no longer
            // qualifies.
            target = ConfirmTarget(target);
            if (target != null)
            {
                MatchObject mo = _BuildMFX(ejection);
                MatchManager.instance.AddMatchObject(mo);
                mo.position = mHero.position;
                var effect = mo.AddComponent<Ejection>();
                effect.Init(this);
                effect.Do(target, _ejectionType, _ejectionRate, _flySpeed);
            }
        }
    }
}
