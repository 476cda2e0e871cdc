/*
 * A bouncing projectile that flies to a hero, applies the effect, then jumps to the nearest
 * unvisited enemy until the action's maxPreferredCount hits are made. Each bounce scales the
 * effect by a compounding percentage, and the visual is redirected with a motion frame. The
 * visited list in _targets steers _GetNextOpp away from repeat hits.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ejection : MoveEffect {

    EjectionType _type;

    Hero _target;

    int _index;

    float _flySpeed = 10;

    int _magnify;

    List<Hero> _targets = new List<Hero>();

    public void Do(Hero target, EjectionType type, int magnify, float flySpeed) {
        _target = target;
        _magnify = magnify;
        _flySpeed = flySpeed;
        _type = type;
        _targets.Add(_target);
        _BuildDMoveEffect(target, flySpeed);
    }

    protected override void _OnUpdate() {
        float _distance = Vector3.Distance(_target.position, matchObject.position);
        float _currentMoveDis = MatchManager.instance.deltaTime * _flySpeed;
        // Travels _flySpeed·deltaTime per frame toward the target's current position, and counts
        // as arrived once that step is at least half the remaining distance.
        if (_currentMoveDis * 2 < _distance) {
            matchObject.position = Vector3.Lerp(matchObject.position, _target.position, MatchManager.instance.deltaTime * _flySpeed / _distance);
        } else {
            int _magn = 100;
            if (_type == EjectionType.Buff) {
                // Buff grows per bounce, so magnify 20 gives 100, 120 and 144 on bounces 0, 1 and
                // 2. Debuff shrinks the same way: 100, 80, 64. The int cast truncates.
                _magn = (int)(_magn * Mathf.Pow(1f + _magnify / 100f, _index));
            } else if (_type == EjectionType.Debuff) {
                if (100 - _magnify < 0) {
                    Log.Debug("减益比率不得超过 100% ！");
                    // Above 100 the ratio is clamped for later bounces, which leaves this bounce
                    // at 100 and later ones at 0.
                    _magnify = 100;
                } else {
                    _magn = (int)(_magn * Mathf.Pow(1f - _magnify / 100f, _index));
                }
            }

            ApplyEffect(_target, _magn);
            _index++;
            if (_index < _heroAction.maxPreferredCount) {
                _target = _GetNextOpp(_target);
                // The hero is recorded before ConfirmTarget may replace it, and a null hero ends
                // the chain.
                _targets.Add(_target);
                if (_target == null) {
                    MatchBehavior.Destroy(this);
                } else {
                    _target = _heroAction.ConfirmTarget(_target);
                    if (_target == null) {
                        MatchBehavior.Destroy(this);
                    } else {
                        // Moves the existing visual toward the confirmed next target.
                        MatchManager.instance.PushFrameData(new FMFXMotion(_fxID, _target));
                    }
                }
            }
            else {
                MatchBehavior.Destroy(this);
            }

        }

    }

    protected override void _Dispose() {
        // The visual is removed only if an fx id was assigned.
        if (_fxID > 0) {
            MatchManager.instance.PushFrameData(new FFXDie(_fxID));
        }     
        _targets = null;
        _target = null;
    }

    Hero _GetNextOpp(Hero target) {
        Hero _nearOpp = null;
        float _nearOppDistance = float.MaxValue;
        // Picks the nearest by x among living, non-boss enemies of the firing hero that have not
        // been visited yet; ties keep the first one found.
        Hero.allHeros.ForEach(h => {
            if ((h.realTeamID != _hero.realTeamID) && !_targets.Contains(h) && (h.state != HeroState.Dead) && (h.state != HeroState.Boss)) {
                float _opDis = Mathf.Abs(h.position.x - target.position.x);
                if (_nearOppDistance > _opDis) {
                    _nearOpp = h;
                    _nearOppDistance = _opDis;
                }
            }
        });
        if (_nearOpp == null) {
            // When every candidate has been visited, the search repeats allowing revisits but
            // excluding the current target, so bounces can alternate between two heroes.
            Hero.allHeros.ForEach(h => {
                if ((h.realTeamID != _hero.realTeamID) && h != target && h.state != HeroState.Dead && (h.state != HeroState.Boss)) {
                    float _opDis = Mathf.Abs(h.position.x - target.position.x);
                    if (_nearOppDistance > _opDis) {
                        _nearOpp = h;
                        _nearOppDistance = _opDis;
                    }
                }
            });
        }
        return _nearOpp;
    }
}
