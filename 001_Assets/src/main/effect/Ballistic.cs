/*
 * Carries a hero's own body along a parabolic arc from a shooter's position to a landing point
 * over a set time, then drops it there. Shoot sets the timing, height and area. _Shoot caches the
 * flown hero and the origin. _OnUpdate moves the body each frame; on landing it runs the area hit
 * and, unless isHurt is set, a forced effect on the flown hero, then removes itself.
 */
using UnityEngine;

public class Ballistic : MoveEffect {

    /// <summary>
    /// This is the upper bound for x while flying; any arc point past it is held at 10.5.
    /// </summary>
    const float _battleScreenWidth = 10.5f;

    [HideInInspector]
    public bool isHurt;

    protected float _flyHeight;
    protected float _flyTime;
    float _minDistance;

    // 攻击者
    protected Hero mAttacker;

    // 发出位置
    protected Vector3 originPos;

    // 目标位置
    protected Vector3 targetPos;

    // 发出位置与目标位置间的直线距离
    float distance;

    // 已飞行时间
    float _time;

    // 旋转速度
    float _rotationSpeed = -10f;

    Hero _flyHero;
    float _hitArea = -1;
    CannotAction _unreachable;

    //添加这个原因是PA身上免疫投射动作
    bool _isPaBody;

    /// <summary>
    /// True because the component sits on a hero, so the base skips fx birth. It also does not
    /// destroy the hero when the order ends, the match is quit or the attacker dies.
    /// </summary>
    protected override bool _isHeroObject {
        get {
            return true;
        }
    }

    /// <summary>
    /// 射击
    /// </summary>
    /// <param name="attacker">攻击者</param>
    /// <param name="target">目标</param>
    /// <param name="flySpeed">移动速度</param>
    /// <param name="flyHeight">飞行高度</param>
    /// <param name="rotationSpeed">旋转速度</param>
    /// <param name="minDistance">击飞距离</param>
    public void Shoot(Hero attacker, Vector3 target, float flySpeed, float flyHeight, float rotationSpeed, float minDistance, float hitArea, CannotAction unreachable) {
        _minDistance = minDistance;
        _rotationSpeed = rotationSpeed;
        // Flight time is straight-line distance over speed, for example 6 m at 3 m/s gives 2 s.
        _flyTime = Vector3.Distance(attacker.position, target) / flySpeed;
        _flyHeight = flyHeight;
        _hitArea = hitArea;
        _unreachable = unreachable;
        _Shoot(attacker, target);
    }


    void _Shoot(Hero attacker, Vector3 target) {
        _flyHero = GetComponent<Hero>();
        _flyHero.state = HeroState.Attacking;
        var _imunity = _flyHero.GetComponents<ImunityArmor>();
        // If any ImunityArmor reports ballistic immunity, the body stays put during the flight,
        // though the landing logic still runs.
        for (int i = 0; i < _imunity.Count; i++) {
            _isPaBody = _isPaBody || _imunity[i].IsImunity(ImunityTypeExt.ImunityToBallistic);
        }
        _time = 0;
        mAttacker = attacker;
        originPos = attacker.position;
        targetPos = target;
        distance = Vector3.Distance(targetPos, originPos);
    }

    protected override void _OnUpdate() {
        _time += MatchManager.instance.deltaTime;
        if (_time > _flyTime) {
            // Landing order: snap to the target and release the state, hit nearby heroes, hit the
            // flown hero, then remove this component.
            _ReTransform();
            _HitArea();
            if (!isHurt) {
                ApplyEffect(_flyHero, true);
            }
            MatchBehavior.Destroy(this);
            return;
        }
        if (_isPaBody) {
            return;
        }
        float _t = _time / _flyTime;
        // Progress _t runs from 0 to 1. The lift is _flyHeight times sin(_t·π): zero at both ends
        // and full height at _t 0.5.
        Vector3 _pos = Vector3.Lerp(originPos, targetPos, _t) + Vector3.up * Mathf.Lerp(0, _flyHeight, Mathf.Sin(_t * Mathf.PI));
        if (_pos.x >= _battleScreenWidth) {
            _pos.x = _battleScreenWidth;
        }
        matchObject.position = _pos;
    }


    void _HitArea() {
        // Skipped when hitArea is 0 or less. Otherwise, legal heroes other than the flown one
        // within _hitArea along x take the effect, but only while isHurt is false.
        if (_hitArea > 0) {
            Hero.allHeros.ForEach(h => {
                if (h != _flyHero && IsLegalAttack(h)) {
                    if (Mathf.Abs(h.matchObject.position.x - matchObject.position.x) < _hitArea && !isHurt) {
                        ApplyEffect(h);
                    }
                }
            });
        }
    }

    void _ReTransform() {
        if (!_isPaBody) {
            // Immune bodies are not snapped to the target, but the state goes back to Moving
            // either way.
            _flyHero.matchObject.position = targetPos;
        }
        _flyHero.state = HeroState.Moving;
    }

    protected override void _Dispose() {
        if (_unreachable != null) {
            MatchBehavior.Destroy(_unreachable);
            _unreachable = null;
        }
    }
}
