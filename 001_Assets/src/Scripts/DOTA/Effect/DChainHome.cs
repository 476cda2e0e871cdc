/*
 * Moves the effect from its spawn point through the centre of each target in order, spending one
 * interval on each leg, then returns it to the pool after Count * interval seconds. Do fixes the
 * first leg from the current position to the first target. Update interpolates along the current
 * leg and, on each new slot, starts the next leg from where the last one ended.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 链子特效从受击者到攻击者消逝（当前只到最后一个受击者，未到攻击者），完毕后自我销毁。
/// </summary>
public class DChainHome : DMoveEffect
{
    private List<Hero> _targets;
    private List<DHero> _dHeroes;
    private Vector3 _lastPos;
    private Vector3 _nextPos;
    private LineRenderer _lineRenderer;
    private UVAnimCtrl _uvCtrl;
    private int _index;
    private float _interval = 0.2f;
    private float _time;

    public void Do(List<Hero> targets, float interval)
    {
        _targets = targets;
        _interval = interval;
        _time = 0f;
        _index = 0;

        _dHeroes = _targets.ConvertAll<DHero>((Hero h) => DisplayManager.instance.GetHero(h));
        _lastPos = transform.position;
        // An empty target list throws here, since element 0 is read.
        _nextPos = _dHeroes[0].center;

        _lineRenderer = this.GetComponentInChildren<LineRenderer>();
        _uvCtrl = _lineRenderer.GetComponent<UVAnimCtrl>();
        // The UV animation is advanced manually in Update.
        _uvCtrl.isEnable = false;
    }

    void Update()
    {
        if (_uvCtrl != null)
        {
            _uvCtrl.UpdateFrame();
        }

        _time += Time.deltaTime;
        if (_time > _dHeroes.Count * _interval)
        {
            _targets = null;
            Pool.Recycle(this.gameObject);
        }
        else
        {
            int result = 0;
            for (int n = 1; n <= _dHeroes.Count; n++)
            {
                if (n * _interval > _time)
                {
                    result = n - 1;
                    break;
                }
            }

            // Slot-local time. Example: interval 0.2 and _time 0.3 gives slot 1 and time 0.1,
            // halfway along that leg.
            float time = _time - result * _interval;
            transform.position = Vector3.Lerp(_lastPos, _nextPos, time / _interval);
            // If a frame spans several slots, the new leg aims at the slot's target directly, and
            // the targets in between are skipped.
            if (result > _index)
            {
                _lastPos = _nextPos;
                _nextPos = _dHeroes[result].center;
                transform.position = _lastPos;
                Vector3 dir = _nextPos - _lastPos;
                // Point 1 is set to the unit direction of the new leg, so the line shows heading
                // rather than length.
                _lineRenderer.SetPosition(1, dir / dir.magnitude);
                _index = result;
            }
        }
    }
}
