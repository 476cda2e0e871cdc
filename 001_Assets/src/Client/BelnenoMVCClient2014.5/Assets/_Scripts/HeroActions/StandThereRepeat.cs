/*
 * Plays a repeating chain effect over the targets. Attack schedules _OnFX after _fxDelay while the
 * cast animation runs. _ApplyFX then spawns one ChainRepeat object, gives it the targets, the
 * per-repeat interval and the repeat count, and finally waits _applyInterval.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StandThereRepeat : HeroAction {
    protected float _applyInterval { get { return layout.GetInt("applyInterval") * .01f; } }
    private float _fxDelay { get { return layout.GetInt("fxDelay") * .01f; } }
    public string repeatFX { get { return layout.GetString("repeatFX"); } }
    private float _interval { get { return layout.GetInt("interval") * .01f; } }
    public int times { get { return layout.GetInt("times"); } }

    protected override IEnumerator Attack(List<Hero> targets)
    {
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets));
        _SuperActionPause(targets);
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false)));
    }

    private void _OnFX(List<Hero> targets)
    {
        StartCoroutine(_ApplyFX(targets));
    }
    /// <summary>
    /// ����Ӣ����Ч�������Ч
    /// </summary>
    private IEnumerator _ApplyFX(List<Hero> targets)
    {
        // ����Ч����������ά����ʱ�յ������Ч
        if (String.IsNullOrEmpty(repeatFX))
        {
            // With no repeatFX asset configured, only an error is logged; the interval wait below
            // still runs.
            Log.Error(mHero.gameObject.name + " �� " + gameObject.name + " ����û�а���Ͷ����");
        }
        else
        {
            MatchObject mo = _BuildMFX(repeatFX);
            MatchManager.instance.AddMatchObject(mo);
            var repeaterFX = mo.AddComponent<ChainRepeat>();

            repeaterFX.Init(this);
            // The interval is in hundredths, so a layout interval of 50 passes 0.5.
            repeaterFX.Do(targets, _interval,times);

        }
        yield return StartCoroutine(WaitForSuperAction(_applyInterval));
    }
}
