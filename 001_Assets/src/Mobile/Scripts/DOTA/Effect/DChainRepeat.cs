/*
 * Draws a flashing line from the effect to one target at a time, in a cycle of fixed-length slots.
 * Do records the targets and their display heroes, reads the anchor point and line renderer from
 * M_ChainRepeat, and aims the line at the current target. Each Update advances a match-time clock.
 * Within a slot the line fades in, then out. On entering a new slot it moves on to the next target
 * if the current one is no longer a legal attack. When the clock passes times * interval, the
 * state is cleared and the object goes back to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 反复发光直线
/// </summary>
public class DChainRepeat : DMoveEffect
{
    private M_ChainRepeat _aChainRepeat;
    private float _interval = 0.2f;
    private int _times = 1;
    private EffectPos _fxPos;
    private LineRenderer _lineRenderer;
    private List<Hero> _targets;
    private List<DHero> _dHeroes;
    /// <summary>
    /// Highest slot number already handled, so the legality check runs once per slot.
    /// </summary>
    private int _index;
    private float _time;

    /// <summary>
    /// Index into both _targets and _dHeroes; it can be set by ResetTarget before Do, which aims
    /// the first line with it.
    /// </summary>
    private int _targetIndex;

    public void Do(List<Hero> targets, float interval = 0.2f, int times = 1)
    {
        _targets = targets;
        _interval = interval;
        _times = times;
        _dHeroes = _targets.ConvertAll<DHero>((Hero h) => DisplayManager.instance.GetHero(h));

        _aChainRepeat = GetComponent<M_ChainRepeat>();
        _fxPos = _aChainRepeat.fxPos;
        _lineRenderer = _aChainRepeat.lineRenderer;

        // Point 0 stays at the origin; point 1 is the target anchor minus the line renderer's
        // world position.
        _lineRenderer.SetPosition(0, Vector3.zero);
        if (_fxPos == EffectPos.HEAD)
        {
            _lineRenderer.SetPosition(1, _dHeroes[_targetIndex].top - _lineRenderer.transform.position);
        }
        else if (_fxPos == EffectPos.CENTER)
        {
            _lineRenderer.SetPosition(1, _dHeroes[_targetIndex].center - _lineRenderer.transform.position);
        }
        else
        {
            _lineRenderer.SetPosition(1, _dHeroes[_targetIndex].bottom - _lineRenderer.transform.position);
        }
    }

    public void ResetTarget(int targetIndex)
    {
        _targetIndex = targetIndex;
    }

    void Update()
    {
        // Once every target has been skipped, Update does nothing more.
        if (_targetIndex >= _targets.Count)
        {
            return;
        }

        _time += MatchManager.instance.deltaTime;
        if (_time > _times * _interval)
        {
            // Resetting the fields lets a pooled instance be reused by a later Do.
            _targets = null;
            _time = 0;
            _index = 0;
            _targetIndex = 0;
            Pool.Recycle(this.gameObject);
        }
        else
        {
            // Finds the current slot as the first n whose end n * interval is past the clock.
            // Example: interval 0.2 and _time 0.45 gives n = 3 and result 2. If the clock is past
            // the last target's slot, result stays 0.
            int result = 0;
            for (int n = 1; n <= _dHeroes.Count; n++)
            {
                if (n * _interval > _time)
                {
                    result = n - 1;
                    break;
                }
            }

            Color col = Color.white;
            float time = _time - (float)result * _interval;
            // Alpha rises over the first half of the slot and falls over the second. Example:
            // interval 0.2 and time 0.05 gives Lerp(0.1, 1, 0.5) = 0.55.
            if (time * 2 < _interval)
            {
                col.a = Mathf.Lerp(0.1f, 1, (time * 2) / _interval);
            }
            else
            {
                // Targets only advance in the second half of a slot that is newer than _index.
                if (result > _index)
                {
                    _index = result;
                    if (!IsLegalAttack(_targets[_targetIndex]))
                    {
                        _targetIndex++;
                        if (_targetIndex >= _targets.Count)
                        {
                            // With no target left the object is destroyed rather than recycled.
                            Destroy(this.gameObject);

                            return;
                        }
                    }
                }

                col.a = Mathf.Lerp(0.1f, 1, ((_interval - time) * 2) / _interval);
            }

            _lineRenderer.SetColors(col, col);

            if (_fxPos == EffectPos.HEAD)
            {
                _lineRenderer.SetPosition(1, _dHeroes[_targetIndex].top - _lineRenderer.transform.position);
            }
            else if (_fxPos == EffectPos.CENTER)
            {
                _lineRenderer.SetPosition(1, _dHeroes[_targetIndex].center - _lineRenderer.transform.position);
            }
            else
            {
                _lineRenderer.SetPosition(1, _dHeroes[_targetIndex].bottom - _lineRenderer.transform.position);
            }
        }
    }
}
