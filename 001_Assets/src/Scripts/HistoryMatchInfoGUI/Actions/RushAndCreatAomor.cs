/*
 * Sends the caster across the field and then shields its team. Attack collects every living hero
 * whose realTeamID equals the caster's teamID and, after rushDelay, starts _rushBegin. _rushBegin
 * moves the caster toward a target x mirrored per side and plays the crash animation once near the
 * crash point. After restHeroStateDelay, _changeHeroState returns the caster to IDLE, and
 * _createArmor gives each collected hero an armor effect scaled by levelIndex. _crashPosX,
 * _targetPos and _overRush carry state between these steps; Attack and _rushBegin reset them for
 * each use.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class RushAndCreatAomor : HeroAction {

    public bool isOther {
        get {
            return layout.GetBool("isOther");
        }
    }

    public bool isMagic {
        get {
            return layout.GetBool("isMagic");
        }
    }

    /// <summary>
    /// When set, _createArmor adds OnDieArmor instead of NormalArmor.
    /// </summary>
    public bool isTriggerOnDie {
        get {
            return layout.GetBool("isTriggerOnDie");
        }
    }
    public EffectPos fxPos {
        get {
            return (EffectPos)layout.GetEnum("fxPos");
        }
    }

    public string armorFX {
        get {
            return layout.GetString("armorFX");
        }
    }
    public int baseArmor {
        get {
            return layout.GetInt("baseArmor"); ;
        }
    }
    public int armorByLv {
        get {
            return layout.GetInt("armorByLv");
        }
    }

    public int baseLifeTime {
        get {
            return layout.GetInt("baseLifeTime");
        }
    }
    public int lifeTimeByLv {
        get {
            return layout.GetInt("lifeTimeByLv");
        }
    }

    /// <summary>
    /// Layout integers scaled by 0.01 are hundredths, so a restHeroStateDelay of 150 waits 1.5
    /// seconds.
    /// </summary>
    public float restHeroStateDelay {
        get {
            return layout.GetInt("restHeroStateDelay") * 0.01f;
        }
    }

    /// <summary>
    /// An x position, with its sign set per side in _rushBegin, at which the crash animation
    /// starts.
    /// </summary>
    public float crashPos {
        get {
            return layout.GetInt("crashPos") * 0.01f;
        }
    }

    public Vector3 rushTargetPos {
        get {
            return layout.GetVector3("rushTargetPos");
        }
    }

    public HeroAnimation rushAnimation {
        get {
            return (HeroAnimation)layout.GetEnum("rushAnimation");
        }
    }
    public HeroAnimation crashAnimation {
        get {
            return (HeroAnimation)layout.GetEnum("crashAnimation");
        }
    }

    public string rushFX {
        get {
            return layout.GetString("rushFX"); ;
        }
    }
    public EffectPos rushFXPos {
        get {
            return (EffectPos)layout.GetEnum("rushFXPos");
        }
    }

    float _crashPosX;

    Vector3 _targetPos = new Vector3();

    float _speed;

    public float rushSpeed {
        get {
            return layout.GetInt("rushSpeed") * 0.01f;
        }
    }
    public float rushDelay {
        get {
            return layout.GetInt("rushDelay") * 0.01f;
        }
    }

    /// <summary>
    /// Makes sure the crash animation starts at most once per rush. Attack clears it.
    /// </summary>
    bool _overRush;

    protected override IEnumerator Attack(List<Hero> targets) {
        List<Hero> _targets = new List<Hero>();
        Hero.allHeros.ForEach(h => {
            if(h.realTeamID == mHero.teamID && h.state != HeroState.DIE) {
                _targets.Add(h);
            }
        });
        _overRush = false;
        yield return StartCoroutine(this.WaitForSuperAction(rushDelay, _OnFx, _targets, true));
    }

    private void _OnFx(List<Hero> targets) {
        StartCoroutine(_rushBegin(targets));
    }

    private IEnumerator _rushBegin(List<Hero> targets) {
        // Layout values describe one side. For the isRealMine side, the crash x is negated and the
        // target is used as is. Otherwise, the target x is mirrored and the crash x is kept.
        if (mHero.isRealMine) {
            _crashPosX = crashPos * -1;
            _targetPos = rushTargetPos;
            _speed = rushSpeed;
        } else {
            _crashPosX = crashPos;
            _targetPos = new Vector3(rushTargetPos.x * -1, rushTargetPos.y, rushTargetPos.z);
            _speed = rushSpeed * -1;
        }
        if(mHero != null && mHero.state != HeroState.DIE) {
            mHero.state = HeroState.OTHER;
            mHero.SetAnimation(rushAnimation, true);
            Vector3 v = mHero.matchObject.position;
            float time = 0;
		    // The loop ends within 0.5 of the target x, or as soon as isPausing is true.
		    while (Mathf.Abs(v.x - _targetPos.x) > 0.5f && !isPausing) {
                time += MatchManager.instance.deltaTime;
                // Each tick moves at most rushSpeed along x toward the target, so a rushSpeed of
                // 0.2 covers 10 units in about 50 ticks.
                v.x = Mathf.MoveTowards(v.x, _targetPos.x, rushSpeed);
                mHero.matchObject.position = v;
                // Fires the first time in this rush that the caster comes within 1 unit of the
                // crash x.
                if (Mathf.Abs(mHero.matchObject.position.x - _crashPosX) < 1 && !_overRush){
                    _overRush = true;
                    mHero.SetAnimation(crashAnimation, false);
                }
                yield return this.WaitForSuperAction(MatchManager.instance.deltaTime, true);
            }
        }
        // This also runs when the caster was dead and no rush happened.
        yield return StartCoroutine(this.WaitForSuperAction(restHeroStateDelay, _changeHeroState, targets, true));
    }

    private void _changeHeroState(List<Hero> targets) {
        if (mHero.state != HeroState.DIE) {
            mHero.state = HeroState.IDLE;
        }
        // Entries that are null, or that ConfirmTarget rejects, get no armor.
        for (int i = 0; i < targets.Count; ++i) {
            if (targets[i] != null) {
                Hero h = ConfirmTarget(targets[i]);
                if (h != null) {
                    _createArmor(mHero,h);
                }
            }
        }
    }

    //添加护盾
    private void _createArmor(Hero attacker, Hero target) {
        // OnDieArmor is held as a NormalArmor, so both kinds take the same settings below.
        NormalArmor normalArmor = isTriggerOnDie ? target.AddEffect<OnDieArmor>() : target.AddEffect<NormalArmor>();

        // Exactly one slot is filled: otherArmor when isOther is set, otherwise magicArmor or
        // physicArmor depending on isMagic. The amount grows linearly, so baseArmor 100 and
        // armorByLv 20 at levelIndex 2 give 140.
        if(!isOther){
            if(isMagic){
                normalArmor.magicArmor = baseArmor + armorByLv * levelIndex;
                normalArmor.isMagic = true;
            }

            if(!isMagic){
                normalArmor.physicArmor = baseArmor + armorByLv * levelIndex;
                normalArmor.isMagic = false;
            }

            normalArmor.isOther = false;
        } else {
            normalArmor.otherArmor = baseArmor + armorByLv * levelIndex;
            normalArmor.isOther = true;
        }

        // Lifetime is in hundredths, so baseLifeTime 500 and lifeTimeByLv 100 at levelIndex 2 give
        // 7 seconds.
        normalArmor.lifeTime = (baseLifeTime + lifeTimeByLv * levelIndex) * 0.01f;
        normalArmor.fxPos = fxPos;
        normalArmor.armorFX = armorFX;
        normalArmor.actor = target;
        normalArmor.attacker = mHero;
        var disHero = DisplayManager.instance.GetHero(target);
        // The armor follows the HUD anchor of the displayed hero that DisplayManager returns for
        // the target.
        normalArmor.FollowTransform = disHero.unitHUDAnchor;
    }
}
