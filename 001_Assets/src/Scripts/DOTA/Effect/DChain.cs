/*
 * Animates a chain effect across a list of targets, one interval per target, and returns it to the
 * pool after Count * interval seconds. With a line renderer, the line's far end jumps to each
 * target in turn while its alpha eases from 1 to 0 in every slot. Without one, the effect object
 * itself moves toward each target. The UV animation is switched off for automatic play and stepped
 * by hand each frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 链子特效从攻击者到受击者消逝，完毕后自我销毁。
/// </summary>
public class DChain : DMoveEffect
{
    private M_Chain _aChain;

    private List<Hero> _targets;
    private List<DHero> _dHeroes;
    private bool _isFromAttackerToTarget;   //从攻击者移动至所有受击者；不是说一个链子从头到尾移动，而是分开顺序移动
    private Transform _cachedTransform;
    private LineRenderer _lineRenderer;
    private UVAnimCtrl _uvCtrl;
    private Vector3 _homePosition;
    private int _index;
    private float _interval = 0.2f;
    private float _time;

    public void Do(List<Hero> targets, float interval, bool isFromAttackerToTarget)
    {
        _targets = targets;
        _interval = interval;
        _index = 0;
        _time = 0f;
        _isFromAttackerToTarget = isFromAttackerToTarget;
        _dHeroes = _targets.ConvertAll<DHero>((Hero h) => DisplayManager.instance.GetHero(h));

        _aChain = GetComponent<M_Chain>();
        _lineRenderer = _aChain.lineRenderer;
        _cachedTransform = transform;
        if (_lineRenderer != null)
        {
            _uvCtrl = _aChain.lineRenderer.GetComponent<UVAnimCtrl>();
            // Auto play is disabled because Update calls UpdateFrame itself.
            _uvCtrl.isEnable = false;
        }
        // Start point for movement in the attacker-origin mode and for the first hop.
        _homePosition = transform.position;

        // With no targets or no line renderer, no initial line is set.
        if (_targets.Count > 0 && _lineRenderer != null)
        {
            _lineRenderer.SetPosition(0, Vector3.zero);
            _lineRenderer.SetPosition(1, _dHeroes[_index].center - transform.position);
        }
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
            // Slot lookup as in the other chain effects. Example: interval 0.2 and _time 0.3 gives
            // result 1.
            int result = 0;
            for (int n = 1; n <= _dHeroes.Count; n++)
            {
                if (n * _interval > _time)
                {
                    result = n - 1;
                    break;
                }
            }

            // A dead target in the current slot is passed over by moving to the next slot; only
            // one slot is skipped per frame.
            if (_dHeroes[result].hero.state == HeroState.DEAD)
            {
                result++;
            }

            //这一帧将要缩小过去，相当于消逝过去
            if (result >= _dHeroes.Count)
            {
                return;
            }

            // Seconds elapsed inside the current slot, from 0 up to the interval.
            float time = _time - (float)result * _interval;
            if (_lineRenderer != null)
            {
                Color col = Color.white;
                // easeInElastic maps the slot progress time / interval to a fade from fully
                // visible to transparent.
                col.a = EaseUtil.Curve(1f, 0f, time / _interval, EaseUtil.EaseType.easeInElastic);
                _lineRenderer.SetColors(col, col);

                if (result > _index)
                {
                    // In hop mode the line's origin moves to the previous target, so the chain
                    // goes target to target instead of always starting from the attacker.
                    if (!_isFromAttackerToTarget)
                    {
                        transform.position = _dHeroes[_index].center;
                    }
                    _lineRenderer.SetPosition(1, _dHeroes[result].center - transform.position);
                    _index = result;
                }
            }
            else
            {
                if (result > _index)
                {
                    _index = result;
                }

                // Without a line renderer, the first leg, and every leg in attacker mode, starts
                // at the home position; later hop legs start at the previous target.
                if ((_isFromAttackerToTarget || _index == 0))
                {
                    _cachedTransform.position = Vector3.Lerp(_homePosition, _dHeroes[_index].center, time / _interval);
                }
                else
                {
                    _cachedTransform.position = Vector3.Lerp(_dHeroes[_index - 1].center, _dHeroes[_index].center, time / _interval);
                }
            }
        }
    }
}
