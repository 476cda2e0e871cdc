/*
 * Base for projectile and body-moving effects tied to a HeroAction. Init must run first: it stores
 * the action and its hero, then subscribes to the global pause events, the proxy's order-over and
 * quit events and the hero's death. Subclasses emit their visual through _BuildDMoveEffect,
 * deliver hits through the ApplyEffect overloads and clean up in _Dispose. The sealed _Destroy
 * calls _Dispose before unsubscribing everything.
 */
using PureMVC.Patterns;
using System.Collections.Generic;

public class MoveEffect : MatchBehavior {

    protected HeroAction _heroAction;

    protected Dynamic_MonoBehaviour _aMoveEffect;

    protected string _fxName;

    protected Hero _hero;

    protected DotaProxy _proxy;

    public int fxID {
        get {
            return _fxID;
        }
    }

    /// <summary>
    /// Subclasses that live on a hero return true. Such components get no fx birth and are not
    /// destroyed with the match object when the order ends, the match is quit or the hero dies.
    /// </summary>
    protected virtual bool _isHeroObject {
        get {
            return false;
        }
    }

    /// <summary>
    /// Stays -1 until _BuildDMoveEffect assigns an id.
    /// </summary>
    protected int _fxID = -1;

    public void Init(HeroAction heroAction) {
        _heroAction = heroAction;
        _hero = _heroAction.mHero;
        _Init();
    }

    void _Init() {
        _proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        _aMoveEffect = _heroAction.aMoveEffect;
        _fxName = matchObject.name;
        HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause += HeroAction_afterAnyPause;
        _proxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
        _proxy.onQuit += _dotaProxy_onQuit;
        _hero.die += _hero_die;
    }

    void _dotaProxy_onCurrentOrderOver() {
        if (!_isHeroObject) {
            MatchBehavior.Destroy(matchObject);
        }
    }

    private void _dotaProxy_onQuit() {
        if (!_isHeroObject) {
            MatchBehavior.Destroy(matchObject);
        }
    }

    private void _hero_die() {
        if (!_isHeroObject) {
            MatchBehavior.Destroy(matchObject);
        }
    }

    protected virtual void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action) {
        // Re-enables only after the last pause has lifted.
        if (HeroAction.isAnyPausing) {
            return;
        }
        enabled = true;
    }

    protected virtual void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action) {
        // The effect keeps running when its own action is the one pausing, or when its action is a
        // super action on the attacker's team. In every other case the component is disabled.
        if (_heroAction != null && _heroAction.isPausing) {
            return;
        }
        if (_heroAction != null && _heroAction.isSuperAction && _heroAction.mHero.realTeamID == attacker.realTeamID) {
            return;
        }
        enabled = false;
    }

    /// <summary>
    /// 是否是合法的攻击目标
    /// </summary>
    public bool IsLegalAttack(Hero target) {
        // Without an action, every target is treated as illegal.
        bool _good = false;
        if (_heroAction != null) {
            _good = _heroAction.IsLegalAttack(target);
        }
        return _good;
    }

    /// <summary>
    /// 填加作用效果
    /// </summary>
    public void ApplyEffect(Hero target) {
        ApplyEffect(target, false);
    }

    /// <summary>
    /// 填加作用效果，使用百分比
    /// </summary>
    /// <param name="magnify">百分比</param>
    public void ApplyEffect(Hero target, int magnify) {
        // Both forwarding overloads do nothing once the action is gone.
        if (_heroAction != null) {
            _heroAction.ApplyEffect(target, magnify);
        }
    }

    /// <summary>
    /// 填加作用效果
    /// </summary>
    /// <param name="isForce">true:忽略掉DEF和MDEF</param>
    public void ApplyEffect(Hero target, bool isForce) {
        if (_heroAction != null) {
            _heroAction.ApplyEffect(target, isForce);
        }
    }

    /// <summary>
    /// 构建动态效果
    /// </summary>
    protected void _BuildDMoveEffect(params object[] args) {
        // The birth frame carries the object's name, its current position and the subclass's
        // arguments.
        if (!_isHeroObject) {
            _fxID = MatchManager.instance.fxID;
            MatchManager.instance.PushFrameData(new FMFXBirth(_fxID, _heroAction, _fxName, matchObject.position, args));
        }
    }

    protected sealed override void _Destroy() {
        // _Dispose runs first so subclasses can still reach their fields before the references are
        // cleared.
        _Dispose();
        HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
        _proxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
        _proxy.onQuit -= _dotaProxy_onQuit;
        _hero.die -= _hero_die;
        _heroAction = null;
        _hero = null;
        _proxy = null;
    }

    protected virtual void _Dispose() {

    }
}
