/*
 * Drives a self-burning skill. Each tick the hero loses a fixed chunk of its own health and pushes
 * this action's effects onto each confirmed, living opponent. This goes on until its health is 1
 * or less, no opponent is left, or the action is cut short. Attack sizes the chunk and the tick
 * count, starts the delayed FX step and a looping sound, then waits out the burn, while _ApplyFX
 * does the ticking. Setting forceQuit at the end of the burn also stops the playSound loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
///  ����ԭ�࣬ѪҺȼ��ģʽ
/// </summary>
public class StandThereBurn : StandThere {

    int _burn;
    int _times;

    private float sfxTime { get { return layout.GetInt("sfxTime") * .01f; } }
    private string sfx { get { return layout.GetString("sfx"); } }
    private float _changeAnimationDelay { get { return layout.GetInt("changeAnimationDelay") * .01f; } }

    protected override IEnumerator _ApplyFX(List<Hero> targets)
    {
        yield return StartCoroutine(WaitForSuperAction(_hitDelay));
        if (!forceQuit)
        {
            var nirvanaWatch = mHero.GetComponent<NirvanaWatch>();
			var existOppHero = true;
            while (mHero.health > 1)
            {
                // When a NirvanaWatch is present, the burn is passed through it as a negative
                // change and the sign is flipped back, so the watch's result replaces the amount
                // lost this tick.
                if (nirvanaWatch != null) _burn = nirvanaWatch.Change(-_burn) * -1;
                mHero.state = HeroState.HARD;
                mHero.SetAnimation(layout.GetEnum("hitAnimation"), true);
                mHero.health -= _burn;
                _times--;

                List<Hero> _targets = new List<Hero>();
                // Opponents are chosen by isRealMine rather than by team ID, and the list is
                // rebuilt each tick from the current hero list.
                Hero.allHeros.ForEach (h => {
                    if (mHero.isRealMine && !h.isRealMine) {
                        _targets.Add (h);
                    } else if (!mHero.isRealMine && h.isRealMine) {
                        _targets.Add (h);
                    }
                });

                foreach (var tTarget in _targets)
                {
                    Hero target = this.ConfirmTarget(tTarget);
                    if (target != null&&target.state!=HeroState.DEAD)
                        MatchManager.instance.match.PushEffects(this, new List<Hero> { target }, 100, mHero.randomIndex);
                }
                yield return StartCoroutine(WaitForSuperAction(_applyInterval, !mustApplyMaxPreferredCount));
                if (!mustApplyMaxPreferredCount && forceQuit)
                {
                    ResetHeroState();
                    break;
                }
                else {
					existOppHero = Hero.allHeros.Exists (h => h.realTeamID !=mHero.realTeamID && (h.state != HeroState.DEAD || h.isFuneraling));
					if (!existOppHero) {
						forceQuit = true;
						ResetHeroState ();
						break;
					}
				}
            }
            forceQuit = true;
            ResetHeroState();
        }
        else
        {
            RecyleFx();
        }
        yield return null;
    }

    /// <summary>
    /// Ѫ�򼤻�
    /// </summary>
    public void ResetHeroState()
    {
        mHero.state = HeroState.READY;
        RecyleFx();
    }

    protected override IEnumerator Attack(List<Hero> targets)
    {
        mHero.SetAnimation(mHeroAnimation);
        _SuperActionPause(targets);
        //���︺������������ʾӳ��
        yield return StartCoroutine(WaitForSuperAction(_changeAnimationDelay));
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets));
        StartCoroutine(playSound(sfx));
        // Layout values are in hundredths. With maxHealth 1000, baseBurn 200, burnByLv 50 and
        // level 2, (2 + 1) * .01 * 1000 gives 30 per tick, and Max keeps it at least 1 so the
        // division below never divides by zero.
        _burn = Mathf.Max(1, (int)(mHero.maxHealth * (layout.GetInt("baseBurn") * .01f + layout.GetInt("burnByLv") * level * .01f) * .01f));
        if (layout.GetInt("baseBurn") <= 0f && layout.GetInt("burnByLv") <= 0f) Log.Error(mHero.baseData.tplID + " �� StandThereBurn �е� baseBurn �� burnByLv ����ȫС�� 0");
        // Ceiling division: health 95 with a burn of 30 gives (95 + 29) / 30 = 4 ticks.
        _times = (mHero.health + _burn - 1) / _burn;
        mHero.SetAnimation(layout.GetEnum("hitAnimation"), true);

        float CD = this._times * _applyInterval * 100f;
        yield return StartCoroutine(WaitForSuperAction(CD));
    }

    // ȼ����Ч����ά����ʱ��ѭ����ʾ
    public IEnumerator playSound (string sfx)
    {
        while (!forceQuit)
        {
            if (!string.IsNullOrEmpty(sfx))
            {
                MatchManager.instance.PushFrameData (new FSFX (mHero.baseData.tplID, sfx));
            }
            yield return WaitForSuperAction (sfxTime);
        }
    }
}
