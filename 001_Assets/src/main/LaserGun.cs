/*
 * Fires a cannon blast that knocks back enemies in front of the hero and then slides the hero
 * backwards. Attack gathers the living enemies and, if there are any, starts a delayed call to
 * _OnFx alongside the hero's attack animation. _OnFx spawns the blast effect and launches each
 * enemy in range along a Ballistic arc. It then pushes the damage effects and starts _moveHero for
 * the recoil. Every tuning value is read from layout as an integer and scaled by 0.01, so a stored
 * 250 reads as 2.5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserGun : HeroAction {
    int fxID;

    // 延迟
    float _delay { get { return layout.GetInt("_delay") * 0.01f; } }
    // 特效偏移
    Vector3 _fxOffset { get { return layout.GetVector3("_fxOffset"); } }
    // 特效
    string _fx { get { return layout.GetString("_fx"); } }
    // 击飞动画
    HeroAnimation _mAnimation { get { return (HeroAnimation)layout.GetEnum("_mAnimation"); } }
    // 后退距离
    float _moveDistance { get { return layout.GetInt("_moveDistance") * 0.01f; } }
    // 后退速度——单位为 米/秒
    float _moveSpeed { get { return layout.GetInt("_moveSpeed") * 0.01f; } }
    /// <summary>
    /// _moveDelay is the wait before the recoil slide. _hitDistance, _hitSpeed and _hitHeight shape
    /// the knock-back arc, and _hitArea is the reach along x, so a stored 300 gives 3.
    /// </summary>
    float _moveDelay { get { return layout.GetInt("_moveDelay") * 0.01f; } }
    float _hitDistance { get { return layout.GetInt("_hitDistance") * 0.01f; } }
    float _hitSpeed { get { return layout.GetInt("_hitSpeed") * 0.01f; } }
    float _hitHeight { get { return layout.GetInt("_hitHeight") * 0.01f; } }
    float _hitDelay { get { return layout.GetInt("_hitDelay") * 0.01f; } }
    float _hitArea { get { return layout.GetInt("_hitArea") * 0.01f; } }

    protected override IEnumerator Attack(List<Hero> targets) {
        // Only heroes on another real team that are not dead are kept. If none are found, nothing
        // happens and the coroutine ends at once.
        List<Hero> oppHeroes = new List<Hero>();
        Hero.allHeros.ForEach(_h => {
            if (_h.realTeamID != mHero.realTeamID && _h.state != HeroState.Dead) {
                oppHeroes.Add(_h);
            }
        });
        if (oppHeroes.Count > 0) {
            // This is started without being yielded on, so the delayed blast runs alongside the
            // animation wait below rather than after it.
            StartCoroutine(WaitForSuperAction(_delay, _OnFx, oppHeroes));
            mHero.state = HeroState.Attacking;
            yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation)));

        }
    }       
    
    void _OnFx(List<Hero> targets) {
        fxID = MatchManager.instance.fxID;
        // A fresh effect id from MatchManager is stored in fxID, and the birth frame places the
        // blast at the hero's position plus _fxOffset.
        MatchManager.instance.PushFrameData(new FMFXBirth(fxID, this, _fx, mHero.matchObject.position + _fxOffset, string.Empty));     
        // Area and distance are signed by facing: they stay positive when facing right and are
        // negated when facing left, so both point the way the hero faces.
        float _mhitArea = _hitArea;
        float _mhitDistance = _hitDistance;
        //炮引导   
        if (mHero.isFacingRight) {
            _mhitArea = _mhitArea * 1;
            _mhitDistance = _mhitDistance * 1;
        } else {
            _mhitArea = _mhitArea * -1;
            _mhitDistance = _mhitDistance * -1;
        }
        // The range test uses dx, the target's x minus the hero's x. Facing right with _hitArea 3,
        // a hero at x 1 hits a target at 3.5 (dx 2.5) but not one at -1 (dx -2). Facing left, the
        // test mirrors to -3 <= dx <= 0.
        foreach (Hero _h in targets) {
            if (mHero.isFacingRight) {                
                if (_mhitArea >= _h.matchObject.position.x - mHero.matchObject.position.x && _h.matchObject.position.x - mHero.matchObject.position.x >= 0 && _h.state != HeroState.Dead) {                   
                    // With isHurt true and a zero hitArea, the Ballistic only carries the body
                    // along its arc; the damage comes from the second loop.
                    var _ballistic = _h.matchObject.AddComponent<Ballistic>();
                    _ballistic.isHurt = true;
                    _ballistic.Init(this);
                    //添加一个滑翔动作
                    Vector3 _toPosition = _h.matchObject.position + new Vector3(_mhitDistance, 0, 0);
                    // The target itself is passed as the shooter, so the flight time is the
                    // absolute _hitDistance divided by _hitSpeed: 2 m at 4 m/s lands in 0.5 s.
                    _ballistic.Shoot(_h, _toPosition, _hitSpeed, _hitHeight, 3600, 0, 0, null);
                }         
            } else {
                if (_mhitArea <= _h.matchObject.position.x - mHero.matchObject.position.x && _h.matchObject.position.x - mHero.matchObject.position.x <= 0 && _h.state != HeroState.Dead) {                    
                    var _ballistic = _h.matchObject.AddComponent<Ballistic>();
                    _ballistic.isHurt = true;
                    _ballistic.Init(this);
                    //添加一个滑翔动作
                    Vector3 _toPosition = _h.matchObject.position + new Vector3(_mhitDistance, 0, 0);
                    _ballistic.Shoot(_h, _toPosition, _hitSpeed, _hitHeight, 3600, 0, 0, null);
                }
            }
        }
        // Damage is chosen by side, not by _hitArea. For the real player's hero, every living
        // target at or right of its x gets the effect; otherwise every target at or left of it
        // does. Each hit uses magnify 100 and the hero's randomIndex.
        foreach (Hero _h in targets) {
            if (_h != null && _h.state != HeroState.Dead) {
                //玩家次序远近不炸
                if ((mHero.isRealMine && _h.position.x >= mHero.position.x) || (!mHero.isRealMine && (_h.position.x <= mHero.position.x))) {
                    MatchManager.instance.match.PushEffects(this, new List<Hero>() { _h }, 100, mHero.randomIndex);
                }

            }
        }  
        StartCoroutine(_moveHero(targets));
    }

    IEnumerator _moveHero(List<Hero> targets) {
        // Waits _moveDelay, then marks the hero as attacking, with canUp set until the slide ends.
        yield return StartCoroutine(WaitForSuperAction(_moveDelay));
        mHero.state = HeroState.Attacking;
        mHero.canUp = true;     
        Vector3 targetPos = new Vector3();
        Vector3 _pos = mHero.matchObject.position;
        float _time = 0f;
        if (mHero.isFacingRight) {
            // The recoil goes opposite to facing: a hero facing right moves _moveDistance toward
            // smaller x.
            targetPos = mHero.matchObject.position - new Vector3(_moveDistance, 0, 0);
        } else {
            targetPos = mHero.matchObject.position + new Vector3(_moveDistance, 0, 0);
        }
        // The slide stops once within 0.5 of the goal or once the hero leaves the screen rect, so
        // it can halt short of targetPos.
        while (Mathf.Abs(mHero.matchObject.position.x - targetPos.x) >= 0.5f && AspectUtility.screenRect.Contains(Camera.main.WorldToScreenPoint(mHero.position))) {
            if (mHero.state != HeroState.Dead) {
                _time += MatchManager.instance.deltaTime;
                // The step is _moveSpeed times the total elapsed time, so it grows each frame:
                // speed 2 with 0.1 s frames steps 0.2, 0.4, 0.6. Only x changes; y and z stay
                // where the slide began.
                _pos.x = Mathf.MoveTowards(_pos.x, targetPos.x, _moveSpeed * _time);
                mHero.matchObject.position = _pos;
            }
            yield return WaitForSuperAction(MatchManager.instance.deltaTime);
        }
        // Restores the idle state and clears canUp.
        mHero.state = HeroState.Idle;
        mHero.canUp = false;
    }

}
