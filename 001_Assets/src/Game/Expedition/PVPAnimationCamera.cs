/*
 * PVP-view hero camera. The first instance becomes pvpInstance and survives scene loads; later
 * ones are not registered. Assigning _hero recycles the old model, clears its cached animation,
 * then mirrors the new one at 0.15 scale and loops idle.
 */
using UnityEngine;

public class PVPAnimationCamera : HeroAnimationCamera {

    #region Instance

    private static PVPAnimationCamera _pvpInstance;

    public static PVPAnimationCamera pvpInstance {
        get {
            return _pvpInstance;
        }
    }

    protected override void Init() {
        if (_pvpInstance == null) {
            _pvpInstance = this;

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

            if (_mHero != null) {
                _mHero.transform.localScale = new Vector3(-0.15f, 0.15f, 0.15f);
                _heroAnimation.state.SetAnimation(0, HeroAnimation.Idle.ToString(), true);
            }
        }
    }
}
