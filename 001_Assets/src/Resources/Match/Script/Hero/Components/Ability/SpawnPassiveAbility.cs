/// <summary>
/// Base for passive spawners. On the hero's dataInited event it calls _Spawned once if the hero's
/// grade reaches spawnGrade, then removes itself either way.
/// </summary>
public abstract class SpawnPassiveAbility : MatchBehavior {

    public Dynamic_MonoBehaviour layout;

    /// <summary>
    /// This is the skill level minus one; a skillPos beyond skillLvs gives 0.
    /// </summary>
    public int levelIndex {
        get {
            if (layout.GetEnum("skillPos") < mHero.dynamicData.skillLvs.Length)
                return mHero.dynamicData.skillLvs[layout.GetEnum("skillPos")] - 1;
            return 0;
        }
    }

    private Hero _mHero;

    protected Hero mHero {
        get {
            if (_mHero == null) {
                _mHero = GetComponent<Hero>();
            }
            return _mHero;
        }
    }

    protected override void _Awake() {
        mHero.dataInited += mHero_dataInited;
    }

    private void mHero_dataInited(Hero hero) {
        if (mHero.grade >= layout.GetInt("spawnGrade")) {
            _Spawned();
        }
        Destroy(this);
    }

    protected abstract void _Spawned();

    /// <summary>
    /// Unsubscribing here stops the event from calling into a destroyed component.
    /// </summary>
    protected override void _Destroy() {
        mHero.dataInited -= mHero_dataInited;
        base._Destroy();
    }
}
