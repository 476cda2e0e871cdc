/*
 * Lifts the hero it sits on along a parabola to a float point, holds it there, then drops it
 * toward a landing point. A Ballistic arriving on the hero cancels it, and the floating flag
 * pushed at start is cleared in _Dispose.
 */
using UnityEngine;

public class UpDown : MoveEffect {

    Vector3 _floatPos;

    Vector3 _dropPos;

    float _time;

    float _up;

    float _wait;

    float _down;

    bool _isItStarted;

    float _passed;

    Vector3 _homePostion;

    CannotAction _unreachable;

    float _h;

    float _a;

    Vector3 _pos;

    Hero _target;

    protected override bool _isHeroObject {
        get {
            return true;
        }
    }

    public void Do(Vector3 floatPos, Vector3 dropPos, float up, float wait, float down, CannotAction unreachable) {
        // A near-zero up time would divide by zero in _a, so the effect is dropped instead.
        if (up < 0.0001f) {
            Log.Error("错误：up时间不能为0");
            MatchBehavior.Destroy(this);
            return;
        }
        _floatPos = floatPos;
        _dropPos = dropPos;
        _time = up + wait + down;
        _up = up;
        _wait = wait;
        _down = down;
        _isItStarted = true;
        _passed = 0;
        _homePostion = matchObject.position;
        _h = _floatPos.y - _homePostion.y;
        // _h is the rise, and _a fits the curve so y reaches _h after up seconds: up 0.5 with _h 2
        // gives _a 8.
        _a = _h / Mathf.Pow(_up, 2);
        _pos = matchObject.position;
        _target = GetComponent<Hero>();
        _unreachable = unreachable;
        MatchManager.instance.PushFrameData(new FFloating(_target, true));
    }

    protected override void _Dispose() {
        MatchManager.instance.PushFrameData(new FFloating(_target, false));
        if (_unreachable != null) {
            MatchBehavior.Destroy(_unreachable);
            _unreachable = null;
        }
    }

    protected override void _OnUpdate() {
        //打断击飞动作
        if (_target.GetComponent<Ballistic>() != null) {
            MatchBehavior.Destroy(this);
            return;
        }
        if (_isItStarted) {
            _passed += MatchManager.instance.deltaTime;
            // At the end, the hero is placed exactly at dropPos.
            if (_passed > _time) {
                matchObject.position = _dropPos;
                _isItStarted = false;
                MatchBehavior.Destroy(this);
            } else if (_passed > _wait + _up) {
                // Fall phase: y = _h - _a·s², where s is the time since falling began. The x
                // progress is s divided by _up, not by the down time.
                _pos.y = -_a * Mathf.Pow(_passed - _wait - _up, 2) + _h;
                _pos.x = Mathf.Lerp(_floatPos.x, _dropPos.x, (_passed - _wait - _up) / _up);
                matchObject.position = _pos;
            } else if (_passed < _up) {
                // Rise phase: y climbs from 0 to _h, reaching 1.5 at 0.25 s with _a 8. Between up
                // and up+wait no branch runs, so the hero holds still.
                _pos.y = -_a * Mathf.Pow(_passed - _up, 2) + _h;
                _pos.x = Mathf.Lerp(_homePostion.x, _floatPos.x, _passed / _up);
                matchObject.position = _pos;
            }
        }
    }
}
