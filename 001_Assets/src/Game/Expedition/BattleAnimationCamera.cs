/*
 * Battle-view hero camera. The first instance becomes battleInstance and survives scene loads;
 * later instances are not registered. Assigning _hero recycles the previous hero model, clears its
 * cached animation, mirrors the new model at 0.15 scale and loops the idle animation.
 */
using UnityEngine;

public class BattleAniamtionCamera : HeroAnimationCamera {

    #region Instance

    private static BattleAniamtionCamera _battleInstance;

    public static BattleAniamtionCamera battleInstance {
        get {
            return _battleInstance;
        }
    }

    protected override void Init() {
        if (_battleInstance == null) {
            _battleInstance = this;

            DontDestroyOnLoad(this);
        }
    }

    #endregion

    protected override GameObject _hero {
        get {
            return _mHero;
        }
        set {
            // The cached animation belongs to the old model, so it is dropped together with it.
            if (_mHero != null) {
                Pool.Recycle(_mHero);
                _mHeroAnimation = null;
            }

            _mHero = value;

            if(_mHero != null) {
                _mHero.transform.localScale = new Vector3(-0.15f, 0.15f, 0.15f);
                _heroAnimation.state.SetAnimation(0, HeroAnimation.Idle.ToString(), true);
            }
        }
    }
}
