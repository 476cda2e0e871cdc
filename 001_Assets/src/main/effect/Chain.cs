/*
 * A chain visual that links a list of heroes in order and lasts one interval per target. For
 * example, 4 targets at 0.2 s last 0.8 s before the match object is destroyed, and an empty list
 * ends on the first update.
 */
using System.Collections.Generic;

public class Chain : MoveEffect {

    float _time;

    float _interval = 0.2f;

    List<Hero> _targets;

    bool _isFromAttackerToTarget;

    public void Do(List<Hero> targets, float interval, bool isFromAttackerToTarget) {
        _targets = targets;
        _interval = interval;
        _isFromAttackerToTarget = isFromAttackerToTarget;
        _BuildDMoveEffect(_targets, _interval, _isFromAttackerToTarget);
    }

    protected override void _Dispose() {
        _targets = null;
    }

    protected override void _OnUpdate() {
        base._OnUpdate();
        _time += MatchManager.instance.deltaTime;
        if (_time > _targets.Count * _interval) {
            MatchBehavior.Destroy(matchObject);
        }
    }
}
