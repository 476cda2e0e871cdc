/*
 * Pauses, resumes and recycles an attached particle effect. Awake caches the particle systems,
 * animations and UV controllers among the children. If none of the particle systems loop, a
 * coroutine returns the object to the pool once all of them have died out. The effect is also
 * recycled when the proxy signals quit. Global pause events stop and restart every cached part.
 * OnDestroy removes all the subscriptions.
 */
using PureMVC.Patterns;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 附加特效。
/// </summary>
public class DAppendFX : MonoBehaviour
{
    private DotaProxy _proxy;
    private float _checkInterval = 0.5f;
    private ParticleSystem[] _pss;
    private Animation[] _anis;
    private UVAnimCtrl[] _uvcs;

    /// <summary>
    /// Unity calls Awake once per instance, so a pooled instance keeps its cached arrays and event
    /// subscriptions when it is reused.
    /// </summary>
    void Awake()
    {
        _pss = GetComponentsInChildren<ParticleSystem>();
        _anis = GetComponentsInChildren<Animation>();
        _uvcs = GetComponentsInChildren<UVAnimCtrl>();

        if (_pss.Length > 0)
        {
            // A looping system never stops being alive, so the death poll would never recycle it
            // and is not started.
            if (!(Array.Exists(_pss, (ParticleSystem p) => p.loop)))
            {
                StartCoroutine(_CheckRecycle());
            }
        }

        _proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        _proxy.onQuit += _proxy_onQuit;

        HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause += HeroAction_afterAnyPause;
    }

    void _proxy_onQuit()
    {
        Pool.Recycle(this.gameObject);
    }

    void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        // Pauses can overlap; parts resume only after the last one ends.
        if (HeroAction.isAnyPausing)
        {
            return;
        }

        foreach (ParticleSystem par in _pss)
        {
            // Only paused systems are played, so systems that were stopped or never started stay
            // that way.
            if (par.isPaused)
            {
                par.Play();
            }
        }

        foreach (Animation ani in _anis)
        {
            ani.enabled = true;
        }

        foreach (UVAnimCtrl uv in _uvcs)
        {
            uv.isEnable = true;
        }
    }

    void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        foreach (ParticleSystem par in _pss)
        {
            if (par.isPlaying)
            {
                par.Pause();
            }
        }

        foreach (Animation ani in _anis)
        {
            ani.enabled = false;
        }

        foreach (UVAnimCtrl uv in _uvcs)
        {
            uv.isEnable = false;
        }
    }

    private IEnumerator _CheckRecycle()
    {
        while (true)
        {
            yield return new WaitForSeconds(_checkInterval);

            bool noneAlive = true;
            // Children are looked up again on each check, so systems added after Awake also keep
            // the effect alive.
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            {
                if (ps.IsAlive(true))
                {
                    noneAlive = false;
                }
            }

            if (noneAlive)
            {
                Pool.Recycle(gameObject);
            }
        }
    }

    void OnDestroy()
    {
        // The pause events are static, so without unsubscribing a destroyed instance would still
        // receive them.
        HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
        if (_proxy != null)
        {
            _proxy.onQuit -= _proxy_onQuit;
        }
        _proxy = null;
    }
}
