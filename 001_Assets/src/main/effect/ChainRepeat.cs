/*
 * Strikes a list of heroes repeatedly at a fixed interval, moving on to the next hero once the
 * current one is no longer a legal target.
 */
using System.Collections.Generic;
public class ChainRepeat : MoveEffect {

    float _interval = 0.2f;

    List<Hero> _targets;

    int _targetIndex;

    int _index;

    float _time;

    int _times = 1;

    public void Do(List<Hero> targets, float interval = 0.2f, int times = 1) {
        _targets = targets;
        _interval = interval;
        _times = times;
        _BuildDMoveEffect(_targets, _interval, _times);
    }

    protected override void _OnUpdate() {
        _time += MatchManager.instance.deltaTime;
        if (_index >= _times) {
            MatchBehavior.Destroy(matchObject);
        } else if ((_time - (_index + 1) * _interval) * 2f > _interval) {
            _index++;
            if (IsLegalAttack(_targets[_targetIndex])) {
                ApplyEffect(_targets[_targetIndex]);
            } else {
                _targetIndex++;
                if (_targetIndex >= _targets.Count) {
                    MatchBehavior.Destroy(matchObject);
                }
            }
        }
    }

    protected override void _Dispose() {
        _targets = null;
    }
}
