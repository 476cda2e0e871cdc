/*
 * A lobbed projectile whose flight time and arc height come from the action's move-effect config,
 * fired either at a point or at a hero. Each Shoot overload computes the time and height, mirrors
 * the start and end offsets when the attacker faces left, and emits the visual with
 * _BuildDMoveEffect. _OnUpdate only counts time; once the flight time is up it applies the hit and
 * destroys the object.
 */
using UnityEngine;

public class BallisticProjectile : MoveEffect {

    // 飞行高度
    float _flyHeight;

    // 飞行时间
    float _flyTime;

    // 攻击者
    Hero _attacker;

    // 受害者
    Hero _target;

    Vector3 _toPosition;

    float _time;

    bool _isFixTarget;

    // 飞行速度，单位为毫秒/米
    public int flySpeed {
        get {
            return _aMoveEffect.GetInt("flySpeed");
        }
    }

    // 飞行高度偏移
    public int flyHeight {
        get {
            return _aMoveEffect.GetInt("flyHeight");
        }
    }

    // 从第三方发出的起始位置偏移
    public Vector3 startFxOffset {
        get {
            return _aMoveEffect.GetVector3("startFxOffset");
        }
    }

    // 从第三方结束位置的偏移
    public Vector3 endFxOffset {
        get {
            return _aMoveEffect.GetVector3("endFxOffset");
        }
    }

    public void Shoot(Hero attacker, Hero target, Vector3 toPosition, int timeOffset, int heightOffset) {
        // With ignoreOffset set, the caller's time and height offsets are dropped.
        if (_aMoveEffect.GetBool("ignoreOffset")) {
            timeOffset = 0;
            heightOffset = 0;
        }
        if (_aMoveEffect.GetBool("ignoreDistance")) {
            // With ignoreDistance the time is computed as if over 1 m. Otherwise it is
            // distance·100/flySpeed plus timeOffset/100, so 5 m at flySpeed 250 with offset 50
            // gives 2 + 0.5 = 2.5 s. Height is (flyHeight + heightOffset)/100.
            _flyTime = 100f / flySpeed + timeOffset * 0.01f;
            _flyHeight = (flyHeight + heightOffset) * 0.01f;
        } else {
            _flyTime = Vector3.Distance(attacker.position, toPosition) * 100f / flySpeed + timeOffset * 0.01f;
            _flyHeight = (flyHeight + heightOffset) * 0.01f;
        }
        _attacker = attacker;
        _target = target;
        _toPosition = toPosition;
        // A point shot hits its target on arrival wherever that target now stands.
        _isFixTarget = false;
        _time = 0;
        Vector3 _sOffset = startFxOffset;
        Vector3 _eOffset = endFxOffset;
        // Offsets are authored for facing right, so x is negated for left-facing attackers.
        if (!attacker.isFacingRight) {
            _sOffset.x = -_sOffset.x;
            _eOffset.x = -_eOffset.x;
        }
        _BuildDMoveEffect(_attacker.position + _sOffset, _toPosition + _eOffset, _flyTime, _flyHeight);
    }

    public void Shoot(Hero attacker, Hero target, int timeOffset, int heightOffset) {
        if (_aMoveEffect.GetBool("ignoreOffset")) {
            timeOffset = 0;
            heightOffset = 0;
        }
        if (_aMoveEffect.GetBool("ignoreDistance")) {
            _flyTime = 100f / flySpeed + timeOffset * 0.01f;
            _flyHeight = (flyHeight + heightOffset) * 0.01f;
        } else {
            _flyTime = Vector3.Distance(attacker.position, target.position) * 100f / flySpeed + timeOffset * 0.01f;
            _flyHeight = (flyHeight + heightOffset) * 0.01f;
        }
        _attacker = attacker;
        _target = target;
        // The target's position at firing is kept so arrival can test whether the target is still
        // there.
        _toPosition = _target.position;
        _isFixTarget = true;
        _time = 0;
        Vector3 _sOffset = startFxOffset;
        Vector3 _eOffset = endFxOffset;
        if (!attacker.isFacingRight) {
            _sOffset.x = -_sOffset.x;
            _eOffset.x = -_eOffset.x;
        }
        _BuildDMoveEffect(_attacker.position + _sOffset, _target.position + _eOffset, _flyTime, _flyHeight);
    }

    protected override void _Dispose() {
        _attacker = null;
        _target = null;
    }

    protected override void _OnUpdate() {
        _time += MatchManager.instance.deltaTime;
        // This destroys the whole match object, not just this component.
        if (_time > _flyTime) {
            _ApplyHit();
            MatchBehavior.Destroy(matchObject);
        }
    }

    void _ApplyHit() {
        if (_isFixTarget) {
            // The box is 10×20×10 around the target's current position: x within ±5, and y from
            // its feet up 20. The hit lands if the firing-time position lies inside, so a target
            // fired at from x 0 that has walked to x 6 is not given the effect here.
            Vector3 _size = new Vector3(10f, 20f, 10f);
            Bounds _bounds = new Bounds(_target.matchObject.position + Vector3.up * 10f, _size);
            if (_bounds.Contains(_toPosition)) {
                ApplyEffect(_target);
            } else {
                Hero _h = Hero.allHeros.Find(h => { return IsLegalAttack(h) && _bounds.Contains(_toPosition); });
            }
        } else {
            // Point shots always give the effect to the stored target.
            ApplyEffect(_target);
        }
    }
}
