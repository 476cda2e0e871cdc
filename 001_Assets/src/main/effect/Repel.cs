/*
 * Pushes the hero it sits on from its current position to a target point with eased motion, holds
 * it there for the wait, then releases it to Moving.
 */
using UnityEngine;

public class Repel : MoveEffect {

    Vector3 _target;

    float _time;

    float _up;

    float _wait;

    float _passed;

    Vector3 _homePostion;

    public void Do(Vector3 target, float time, float wait = 0) {
        _wait = wait;
        _target = target;
        // The minimum time is 0.1 s. With time 0.4 and wait 0.2, the glide takes 0.4 s and the
        // hero is released at 0.6 s; SmoothStep clamps past 1, so the hero stays at the target in
        // between.
        _time = Mathf.Max(0.1f, time);
        _passed = 0;
        _homePostion = matchObject.position;
        GetComponent<Hero>().state = HeroState.Attacking;
    }

    protected override void _OnUpdate() {
        _passed += MatchManager.instance.deltaTime;
        if (_passed > _time + _wait) {
            GetComponent<Hero>().state = HeroState.Moving;
            MatchBehavior.Destroy(this);
        } else {
            matchObject.position = Vector3.Lerp(_homePostion, _target, Mathf.SmoothStep(0, 1f, _passed / _time));
        }
    }

    protected override bool _isHeroObject {
        get {
            return true;
        }
    }
}
