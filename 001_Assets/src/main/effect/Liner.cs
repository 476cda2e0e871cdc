/*
 * A straight-line projectile that reaches a hero or a point after distance divided by speed. It
 * then applies the effect at its magnify percentage and destroys its object.
 */
using UnityEngine;

public class Liner : MoveEffect {
    Hero _dfser;

    bool _isTrack;

    // 飞行速度，单位为米/秒
    float _flySpeed;

    // 飞行时间
    float _flyTime;

    // 百分比，UseSkillHit专用属性
    int _magnify;

    Vector3 _toPosition;

    float _time;

    public void MoveTo(Hero dfser, bool isTrack, float speed, int magnify = 100) {
        _magnify = magnify;
        _dfser = dfser;
        _isTrack = isTrack;
        _toPosition = dfser.position;
        // A positive speed is used as given; otherwise config flySpeed/100 is used, so 300 gives 3
        // m/s and a 6 m flight lasts 2 s.
        _flySpeed = speed > 0 ? speed : _aMoveEffect.GetInt("flySpeed") * 0.01f;
        float _distance = Vector3.Distance(matchObject.position, _toPosition);
        // The time is fixed at launch from the target's position at that moment, even when
        // tracking.
        _flyTime = _distance / _flySpeed;
        _BuildDMoveEffect(_dfser, _flySpeed, _isTrack);
    }

    public void MoveTo(Hero dfser, Vector3 toPosition, float speed, int magnify = 100) {
        _magnify = magnify;
        _dfser = dfser;
        _toPosition = toPosition;
        _flySpeed = speed > 0 ? speed : _aMoveEffect.GetInt("flySpeed") * 0.01f;
        float _distance = Vector3.Distance(matchObject.position, _toPosition);
        _flyTime = _distance / _flySpeed;
        _BuildDMoveEffect(_dfser, _toPosition, _flyTime);
    }
    protected override void _OnUpdate() {
        _time += MatchManager.instance.deltaTime;
        if (_time > _flyTime) {
            // A null hero skips the effect, but the object is still destroyed.
            if (_dfser != null) {
                ApplyEffect(_dfser, _magnify);
            }
            MatchBehavior.Destroy(matchObject);
        }
    }

    protected override void _Dispose() {
        _dfser = null;
    }
}
