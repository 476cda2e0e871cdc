/*
 * Base for a hero's action, configured through values read from layout. Each instance joins a
 * static list in _Start, and the static isAny/IsSuperRunning queries scan that list. Live play
 * picks targets and queues the action on the match. DoWrapper then runs the action: it cancels the
 * hero's previous action and calls AttackWrapper, which fires the events and runs the subclass
 * Attack coroutine. Attack confirms targets and pushes effects through the match, and
 * _ToApplyEffect later runs the HitEffect components per target. In replay, targets come from
 * recorded data instead, and all waits go through WaitForSuperAction so pauses and forceQuit are
 * honoured.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Basic.Managers;

public abstract class HeroAction : MatchBehavior {
	public delegate void HeroActionDetailedEventHandler(Hero attacker, List<Hero> targets, HeroAction action);

	private HeroAnimation _heroAnimation = HeroAnimation.NONE;

	/// <summary>
	/// Overrides for canBeReplaced and canReplaced. -1 defers to layout, 0 forces false, 1 forces
	/// true; _Reset returns both to -1 when the current order is over.
	/// </summary>
	private int _resetBeReplaced = -1;
	private int _resetReplaced = -1;

	/// <summary>
	/// IDs of FX spawned for this attack; after Attack finishes they are killed together with one
	/// FFXDie frame.
	/// </summary>
	private List<int> _attackFXIDs = new List<int>();
	private string actionFX = string.Empty;
	public int replayActionRange = -1;

	/// <summary>
	/// Every started action of every hero; added in _Start and removed in _Destroy.
	/// </summary>
	protected static List<HeroAction> _allHeroActions = new List<HeroAction>();

	public Dynamic_MonoBehaviour layout;

	private List<HitEffect> _hitEffects;
	private List<PartialHitEffect> _partialHitEffect;
	private Damage _damageEffect;
	private List<HitEffect> _otherHitEffects;

	/// <summary>
	/// Static events fire for actions of any hero, while beforeAttack and afterAttack fire only for
	/// this instance.
	/// </summary>
	public static event HeroActionDetailedEventHandler beforeAnyAttack;
	public static event HeroActionDetailedEventHandler afterAnyAttack;
	public static event HeroActionDetailedEventHandler beforeAnySuperAttack;
	public static event HeroActionDetailedEventHandler afterAnySuperAttack;
	public static event HeroActionDetailedEventHandler beforeAnyPause;
	public static event HeroActionDetailedEventHandler afterAnyPause;
	public static event HeroActionDetailedEventHandler beforeAnyApplyEffect;
	public static event HeroActionDetailedEventHandler afterAnyApplyEffect;
	public event HeroActionDetailedEventHandler beforeAttack;
	public event HeroActionDetailedEventHandler afterAttack;

	/// <summary>
	/// Largest delay among this action's HitEffects, waited once after all targets have received
	/// their effects.
	/// </summary>
	private float _hitDelay;

	protected abstract IEnumerator Attack(List<Hero> targets);

	private bool _isRunning = false;
	public bool isRunning {
		get {
			return _isRunning;
		}
	}
	public static bool IsSuperRunning(int teamID) {
		return _allHeroActions.Exists(p => p.isSuperAction && p.isRunning && p.mHero.teamID == teamID);
	}
	public static bool isAnyRunning {
		get {
			return _allHeroActions.Exists(p => p.isRunning);
		}
	}

	private bool _isPausing = false;
	public bool isPausing {
		get {
			return _isPausing;
		}
	}
	public static bool isAnyPausing {
		get {
			return _allHeroActions.Exists(p => p.isPausing);
		}
	}
	public bool isOppPausing {
		get {
			// True while an action of a hero on a different realTeamID is inside its pause window.
			return _allHeroActions.Exists(p => p.mHero.realTeamID != mHero.realTeamID && p.isPausing);
		}
	}

	private int _levelIndex;
	private int _level;
	private Hero _hero;
	private ActionTarget _actionTarget;
	private TargetAI _targetAI;

	/// <summary>
	/// Set when the hero dies or quits, or when another action of the hero starts; force-quittable
	/// waits stop early when it is set.
	/// </summary>
	[System.NonSerialized]
	public bool forceQuit = false;

	public Hero mHero {
		get {
			return _hero;
		}
	}

	public SkillPos skillPos {
		get {
			return (SkillPos)layout.GetEnum("skillPos");
		}
	}
	public HeroAnimation mHeroAnimation {
		get {
			return _heroAnimation;
		}
	}
	public bool isSuperAction {
		get {
			return layout.GetBool("isSuperAction");
		}
	}
	public float superScale {
		get {
			return layout.GetFloat("superScale");
		}
	}
	public bool hightlightTarget {
		get {
			return layout.GetBool("hightlightTarget");
		}
	}
	/// <summary>
	/// Layout stores delays in hundredths of a second: 150 becomes 1.5.
	/// </summary>
	private float _pauseWait {
		get {
			return layout.GetInt("pauseWait") * 0.01f;
		}
	}
	public bool canCancelOther {
		get {
			return layout.GetBool("canCancelOther");
		}
	}
	public bool canBeCanceled {
		get {
			return layout.GetBool("canBeCanceled");
		}
	}
	public bool canBeSilended {
		get {
			return layout.GetBool("canBeSilended");
		}
	}
	public bool canBeReplaced {
		get {
			return resetBeReplaced == -1 ? layout.GetBool("canBeReplaced") : resetBeReplaced == 1;
		}
	}
	public int resetBeReplaced {
		get {
			return _resetBeReplaced;
		}
		// Any int collapses to -1, 0 or 1; for example, 5 stores 1 and -3 stores -1.
		set {
			_resetBeReplaced = (value > 0 ? 1 : (value < 0 ? -1 : 0));
		}
	}
	public bool canReplaced {
		get {
			return resetReplaced == -1 ? layout.GetBool("canReplaced") : resetReplaced == 1;
		}
	}
	public int resetReplaced {
		get {
			return _resetReplaced;
		}
		set {
			_resetReplaced = (value > 0 ? 1 : (value < 0 ? -1 : 0));
		}
	}

	public int lowestGrade {
		get {
			return layout.GetInt("lowestGrade");
		}
	}
	public string attackFX {
		get {
			return layout.GetString("attackFX");
		}
	}
	public EffectPos attackFXPos {
		get {
			return (EffectPos)layout.GetEnum("attackFXPosition");
		}
	}
	public bool attackFXOnTarget {
		get {
			return layout.GetBool("attackFXOnTarget");
		}
	}
	public string attackSFX {
		get {
			return layout.GetString("attackSFX");
		}
	}
	protected float _attackFXDelay {
		get {
			return layout.GetInt("attackFXDelay") * 0.01f;
		}
	}
	protected float _attackSFXDelay {
		get {
			return layout.GetInt("attackSFXDelay") * 0.01f;
		}
	}
	public string hitFX {
		get {
			return layout.GetString("hitFX");
		}
	}
	/// <summary>
	/// The layout CD is scaled by (100 - decCD) percent, so decCD 25 leaves three quarters of the
	/// base value.
	/// </summary>
	public virtual float CD {
		get {
			return layout.GetInt("CD") * (100 - mHero.decCD) / 100;
		}
	}
	public int maxPreferredCount {
		get {
			return layout.GetInt("maxPreferredCount");
		}
	}
	public bool canPreferredSameHero {
		get {
			return layout.GetBool("canPreferredSameHero");
		}
	}
	public bool isCastMode {
		get {
			return layout.GetBool("isCastMode");
		}
	}
	public bool alwaysFaceTarget {
		get {
			return layout.GetBool("alwaysFaceTarget");
		}
	}
	public bool againIfExecuteFail {
		get {
			return layout.GetBool("againIfExecuteFail");
		}
	}
	public virtual int actionRange {
		get {
			return layout.GetInt("actionRange");
		}
	}

	public List<HitEffect> hitEffects {
		get {
			return _hitEffects;
		}
	}
	public List<PartialHitEffect> partialHitEffect {
		get {
			return _partialHitEffect;
		}
	}
	public Damage damageEffect {
		get {
			return _damageEffect;
		}
	}
	public List<HitEffect> otherHitEffects {
		get {
			return _otherHitEffects;
		}
	}
	public float hitDelay {
		get {
			return _hitDelay;
		}
	}

	public int levelIndex {
		get {
			return _levelIndex;
		}
	}
	public int level {
		get {
			return _level;
		}
	}
	/// <summary>
	/// Looked up once on first use and then cached; the lookup repeats while the component is
	/// missing.
	/// </summary>
	public ActionTarget actionTarget {
		get {
			if(_actionTarget == null) {
				_actionTarget = this.GetComponent<ActionTarget>();
			}
			return _actionTarget;
		}
	}
	public TargetAI mTargetAI {
		get {
			if(_targetAI == null) {
				_targetAI = this.GetComponent<TargetAI>();
			}
			return _targetAI;
		}
	}

	/// <summary>
	/// Collects the HitEffects and splits the Damage effect from the others, then takes the largest
	/// effect delay as the hit delay. The owning Hero comes from the parent match object, and the
	/// action subscribes to its death, quit and order-over events.
	/// </summary>
	protected override void _Start() {
		_allHeroActions.Add(this);
		_hitEffects = GetComponents<HitEffect>();
		_partialHitEffect = GetComponents<PartialHitEffect>();
		_damageEffect = _hitEffects.Find(it => it is Damage) as Damage;
		_otherHitEffects = _hitEffects.FindAll(it => !(it is Damage));
		_hitEffects.ForEach(it => {
			if(it.delay > _hitDelay) {
				_hitDelay = it.delay;
			}
		});
		_hero = matchObject.parent.GetComponent<Hero>();
		mHero.die += mHero_die;
		mHero.dotaProxy.onQuit += mHero_quit;
		mHero.dotaProxy.onCurrentOrderOver += _Reset;
		int index = (int)skillPos;
		// A negative skillPos reads the first skill level slot.
		if(index < 0) {
			index = 0;
		}
		// Both values fall back to 0 when the slot is beyond skillLvs and are clamped at 0.
		// Example: skillLvs[1] = 3 gives level 3 and levelIndex 2.
		_level = mHero.dynamicData.skillLvs.Length <= index ? 0 : Mathf.Max(0, mHero.dynamicData.skillLvs[index]);
		_levelIndex = mHero.dynamicData.skillLvs.Length <= index ? 0 : Mathf.Max(0, mHero.dynamicData.skillLvs[index] - 1);
		 _heroAnimation = (HeroAnimation)layout.GetEnum("mHeroAnimation");
	}
	private void mHero_die() {
		forceQuit = true;
	}
	private void mHero_quit() {
		forceQuit = true;
    }
	protected override void _Destroy() {
		// mHero is null if _Start never ran for this action.
		if(mHero != null) {
			mHero.die -= mHero_die;
		}
		_allHeroActions.Remove(this);
		base._Destroy();
	}

	public IEnumerator CoroutineDo() {
		if(mHero.state == HeroState.STUNNED || mHero.state == HeroState.SEALED) {
			yield break;
		}
		// Resets the hero's randomIndex before the cast-mode count is drawn.
		mHero.randomIndex = 0;
		// Cast mode draws a target count from bounds 1 and max(2, maxPreferredCount + 1):
		// maxPreferredCount 3 gives 1 and 4, and 0 gives 1 and 2. Other actions use
		// maxPreferredCount as is.
		int count = isCastMode ? mHero.Random(1, Mathf.Max(2, maxPreferredCount + 1)) : maxPreferredCount;
		List<Hero> targets = mTargetAI.GetPreferredTargets(count, canPreferredSameHero);
		if(targets.Count <= 0) {
			yield break;
	    }
		yield return StartCoroutine(DoWrapper(targets));
	}
	/// <summary>
	/// Like CoroutineDo but without the stunned/sealed check, and it logs the target count.
	/// </summary>
	public IEnumerator NextDo() {
		mHero.randomIndex = 0;
        int count = isCastMode ? mHero.Random(1, Mathf.Max(2, maxPreferredCount + 1)) : maxPreferredCount;
        List<Hero> targets = mTargetAI.GetPreferredTargets(count, canPreferredSameHero);
        Debug.LogError("targets count is " + targets.Count);
        if(targets.Count > 0) {
 	        yield return StartCoroutine(DoWrapper(targets));
        }
	}
	/// <summary>
	/// Live entry point: it does nothing in replay or while the hero is stunned, sealed or dead. It
	/// queues the action with its targets and the hero's randomIndex on the match instead of
	/// running it here.
	/// </summary>
	public void Do() {
		if(mHero.dotaProxy.isReplay) {
			return;
		}
        if(mHero.state == HeroState.STUNNED || mHero.state == HeroState.SEALED || mHero.state == HeroState.DIED) {
			return;
		}
		int count = isCastMode ? mHero.Random(1, Mathf.Max(2, maxPreferredCount + 1)) : maxPreferredCount;
		List<Hero> targets = mTargetAI.GetPreferredTargets(count, canPreferredSameHero);
		if(targets.Count <= 0) {
			return;
		}
		MatchManager.instance.match.PushAction(this, targets, mHero.randomIndex);
	}
	/// <summary>
	/// Starts the action at once on the given targets, skipping target selection and state checks.
	/// </summary>
	public void Do(List<Hero> targets) {
		StartCoroutine(DoWrapper(targets));
	} 

	protected virtual void _DescEnergyForSuperAction() {
		if(isSuperAction) {
			mHero.energy = 0;
		}
	}
	protected IEnumerator DoWrapper(List<Hero> targets) {
        if (mHero.dotaProxy.type == DotaType.Toturial && isSuperAction && mHero.isMine) {
            PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_TOTURIAL", ToturialType.红棒Toturial);
			// In the tutorial, the action waits while the game is frozen (timeScale near zero)
			// before spending energy.
			while (Time.timeScale < 0.0001f) {
				yield return null;
            }
        }
		_DescEnergyForSuperAction();
		// Cancels whatever action the hero is running now; forceQuit on this action is cleared
		// afterwards, so a new run of this action is not cancelled by its own flag.
		if(mHero.mAction != null) {
			mHero.mAction.forceQuit = true;
		}
        mHero.state = HeroState.ATTACKING;
		forceQuit = false;
		if(targets.Count > 0 && alwaysFaceTarget) {
			// Turns the hero only when the first target is on the opposite side from where it
			// faces.
			if(targets[0].matchObject.position.x > mHero.matchObject.position.x && !mHero.isFacingRight) {
				mHero.TurnFace(true);
			} else if(targets[0].matchObject.position.x < mHero.matchObject.position.x && mHero.isFacingRight) {
				mHero.TurnFace(true);
			}
		}
		yield return StartCoroutine(AttackWrapper(targets));
		if(!forceQuit && isCastMode && targets.Count > 1) {
			MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.FT_HEPPY, "floating_text_multi_cast", targets.Count.ToString()));
		}
		if(mHero.heroAnimation == HeroAnimation.ENTRY) {
			MatchManager.instance.PushFrameData(new FAudio(true));
		}
		// A hero still in its ENTRY animation keeps this coroutine alive until the animation ends.
		while(mHero.heroAnimation == HeroAnimation.ENTRY) {
			yield return null;
		}
		// Returns to IDLE only if no other action took over the hero in the meantime.
		if(mHero.state == HeroState.ATTACKING && mHero.mAction == null) {
			mHero.state = HeroState.IDLE;
		}
	}
	/// <summary>
	/// isRunning is true only while Attack runs. FX and SFX coroutines start without being awaited,
	/// so their delays overlap the attack. After the attack, the collected FX are removed, then
	/// this action's afterAttack fires before the static after events.
	/// </summary>
	protected IEnumerator AttackWrapper(List<Hero> targets) {
		_isRunning = true;
		if(beforeAnyAttack != null) {
			beforeAnyAttack(mHero, targets, this);
		}
		if(beforeAnySuperAttack != null && isSuperAction) {
			beforeAnySuperAttack(mHero, targets, this);
		}
		if(!string.IsNullOrEmpty(actionFX)) {
			_attackFXIDs.Add(mHero.AddHeroFX(actionFX, EffectPos.ON_BODY, null, true, false));
		}
		if(attackFX != null) {
			StartCoroutine(_PlayAttackFX(targets));
		}
		if(attackSFX != null) {
			StartCoroutine(_PlayAttackSFX());
		}
		yield return StartCoroutine(Attack(targets));
		if(_attackFXIDs.Count > 0) {
			MatchManager.instance.PushFrameData( new FFXDie(_attackFXIDs.ToArray())) ;
			_attackFXIDs.Clear();
        }
		_isRunning = false;
		if (afterAttack != null) {
			afterAttack(mHero, targets, this);
		}
		if(afterAnyAttack != null) {
			afterAnyAttack(mHero, targets, this);
		}
		if(afterAnySuperAttack != null && isSuperAction) {
			afterAnySuperAttack(mHero, targets, this);
		}
	}

	private IEnumerator _PreparePause(List<Hero> targets) {
		// Waits until no opposing pause is active, then holds the pause for pauseWait; death or
		// quit ends it early through forceQuit.
		while(isOppPausing) {
			yield return null;
		}
		_isPausing = true;
		if(beforeAnyPause != null) {
			beforeAnyPause(mHero, targets, this);
		}
		yield return StartCoroutine(WaitForSuperAction(_pauseWait, true));
		_isPausing = false;
		if(afterAnyPause != null) {
			afterAnyPause(mHero, targets, this);
		}
	}
	protected void _SuperActionPause(List<Hero> targets) {
		if(!isSuperAction) {
			return;
		}
		// Only super actions pause the game. Heroes not on the real local side pause only when the
		// proxy allows the opponent to pause.
		if(!mHero.isRealMine && !mHero.dotaProxy.oppCanPauseMyTeam) {
			return;
		}
		StartCoroutine(_PreparePause(targets));
	}

	protected virtual IEnumerator _PlayAttackFX(List<Hero> targets) {
		// The FX is skipped if the action was cancelled during the delay.
		yield return StartCoroutine(WaitForSuperAction(_attackFXDelay, true));
		if(!forceQuit) {
            _AddAttackFX(targets);
        }
	}
	protected IEnumerator _PlayAttackSFX() {
		yield return StartCoroutine(WaitForSuperAction(_attackSFXDelay, true));
		if(!forceQuit) {
			_AddSFX(attackSFX);
		}
	}
	protected void _AddSFX(string sfx) {
		if(string.IsNullOrEmpty(sfx)) {
			return;
		}
		MatchManager.instance.PushFrameData(new FSFX(mHero.baseData.tplID, sfx));
	} 
	protected void _AddAttackFX(List<Hero> targets) {
        if(attackFXOnTarget) {
            // attackFXOnTarget spawns one FX per target, with this hero as source; otherwise a
            // single FX is spawned on this hero.
            targets.ForEach(h => _attackFXIDs.Add(h.AddHeroFX(attackFX, attackFXPos, mHero, true, false)));
        }
        else {
			_attackFXIDs.Add(mHero.AddHeroFX(attackFX, attackFXPos, null, true, false));
        }
    }

	/// <summary>
	/// Live play replaces a dead target with a fresh preferred one and records the choice; replay
	/// pops the recorded choice so both runs use the same target.
	/// </summary>
	public Hero ConfirmTarget(Hero target) {
		if(mHero.dotaProxy.isReplay) {
			target = MatchManager.instance.match.PopConfirmTarget(mHero);
		} else {
			if(target.state == HeroState.DIED) {
				target = mTargetAI.GetPreferredTarget();
			}
			MatchManager.instance.match.PushConfirmTarget(mHero, target);
		}
		return target;
	}
	/// <summary>
	/// Live play keeps only targets that are not dead and records the list; replay returns the
	/// recorded list and ignores the argument.
	/// </summary>
	public List<Hero> ConfirmTargets(List<Hero> targets) {
        List<Hero> heroes = new List<Hero>();
        if (mHero.dotaProxy.isReplay) {
            heroes = MatchManager.instance.match.PopConfirmTargets(mHero);
        }
        else {
            for (int i = 0; i < targets.Count; i ++) {
                if (targets[i].state != HeroState.DIED) {
                    heroes.Add(targets[i]);
                }
            }
            MatchManager.instance.match.PushConfirmTargets(mHero, heroes);
        }
		return heroes;
	}
	public void ApplyEffect(Hero target) {
		ApplyEffect(target, 100, false);
	}
	public void ApplyEffect(Hero target, bool isForce) {
		ApplyEffect(target, 100, isForce);
	}
	public void ApplyEffect(Hero target, int magnify) {
        ApplyEffect(target, magnify, false);
	}
	/// <summary>
	/// Shows the hit FX and queues effects on the match rather than applying them. magnify is a
	/// percent (100 is full strength). isForce limits the effects to the target alone; otherwise
	/// actionTarget expands it to its collateral heroes. Nothing happens in replay or after the
	/// current order is over.
	/// </summary>
	public void ApplyEffect(Hero target, int magnify, bool isForce) {
		if(mHero.dotaProxy.isCurrentOrderOver) {
			return;
		}
		if(mHero.dotaProxy.isReplay) {
			return;
		}
		target.AddHeroFX(hitFX, EffectPos.ON_BODY, null, true, false);
		if(isForce) {
			List<Hero> targets = new List<Hero>();
			targets.Add(target);
			MatchManager.instance.match.PushEffects(this, targets, magnify, mHero.randomIndex);
        } else {
			List<Hero> targets = actionTarget.GetCollaterals(target);
			MatchManager.instance.match.PushEffects(this, targets, magnify, mHero.randomIndex);
	    }
    }
    public void ApplyEffect(List<Hero>targets, int magnify) {
        StartCoroutine(_ToApplyEffect(targets, magnify));
    }
    /// <summary>
    /// Order: multi-cast text for MultiCastTarget, each HitEffect's BeforeApply, the static before
    /// event, the per-target application, AfterApply, then the static after event.
    /// </summary>
    private IEnumerator _ToApplyEffect(List<Hero> targets, int magnify) {
		if((actionTarget as MultiCastTarget) != null && targets.Count > 1) {
            MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.FT_HEPPY, OTManager.Get("floating_text_multi_cast", targets.Count.ToString())));
        }
        _hitEffects.ForEach(h => h.BeforeApply(mHero, targets));
        if(beforeAnyApplyEffect != null) {
            beforeAnyApplyEffect(mHero, targets, this); 
        }
        yield return StartCoroutine(_ApplyEffect(targets, magnify));
        _hitEffects.ForEach(h => h.AfterApply(mHero, targets));
        if(afterAnyApplyEffect != null) {
            afterAnyApplyEffect(mHero, targets, this); 
        }
    }
	protected virtual IEnumerator _ApplyEffect(List<Hero> targets, int magnify) {
		yield return StartCoroutine(_ParentApplyEffect(targets, magnify));
	}
	/// <summary>
	/// Targets are hit one at a time with mHitInterval between them. These waits cannot be
	/// force-quit, so hits still land after the hero dies, but the loop stops once the current
	/// order is over.
	/// </summary>
	protected IEnumerator _ParentApplyEffect(List<Hero> targets, int magnify) {
		for(int i = 0; i < targets.Count; i ++) {
			if(mHero.dotaProxy.isCurrentOrderOver) {
				break;
			}
			_ApplySingleEffect(mHero, targets[i], magnify);
			yield return StartCoroutine(WaitForSuperAction(actionTarget.mHitInterval, false));
		}
		if(_hitDelay > 0f) {
			yield return StartCoroutine(WaitForSuperAction(_hitDelay, false));
	    }
	}
	/// <summary>
	/// discount is the magnify percent passed down. Every applicable HitEffect runs, then
	/// PartialHitEffects that are flagged isHitEffect and applicable.
	/// </summary>
	protected virtual void _ApplySingleEffect(Hero attacker, Hero target, int discount) { 
		foreach(var h in _hitEffects) {
			if(h.IsApplicable(attacker, target)) {
				h.Apply(attacker, target, discount);
			}
		}
		if(_partialHitEffect != null) {
			foreach(var h in _partialHitEffect) {
				if(h.isHitEffect && h.IsApplicable(attacker, target)) {
					h.Apply(attacker, target, discount);
				}
			}
		}
	}

	private bool IsBasicLegal(Hero target) {
		if(target == null) {
			return false;
		}
        if (mHero.state == HeroState.SEALED) {
            return false;
        }
        return true;
    }
	/// <summary>
	/// A target is legal when it is non-null and the hero is not sealed. It must also pass the
	/// legal AI or actionTarget check, at least one HitEffect must apply to it, and no TargetEffect
	/// on it may reject this hero.
	/// </summary>
	public bool IsLegalAttack(Hero target) {
		if(!IsBasicLegal(target)) {
			return false;
		}
		if(mTargetAI.useLegalAI && !mTargetAI.legalAI.IsLegal(mHero, target)) {
			return false;
		}
		if(!mTargetAI.useLegalAI && !actionTarget.IsLegalTarget(target)) {
			return false;
		}
		if(_hitEffects.Count < 1) {
			return false;
		}
		bool condition = false;
		for(int i = 0; i < _hitEffects.Count; i ++) {
			if(_hitEffects[i].IsApplicable(mHero, target)) {
				condition = true;
				break;
			}
		}
        if (!condition) {
			return false;
        }
        List<TargetEffect> effects = target.GetComponents<TargetEffect>();
		foreach(TargetEffect e in effects) {
			if(!e.IsLegalAttacker(mHero)) {
				return false;
			}
		}
		return true;
	}
	public virtual List<Hero> GetAllLegalTargets() {
        return Hero.allHeros.FindAll(p => IsLegalAttack(p));
	}

	/// <summary>
	/// The first frame is always yielded before counting, so even a zero delay takes a frame. Time
	/// stops while any pause is active, except for a super action when no opposing pause is active.
	/// Time advances by the match deltaTime, and the wait ends once the total exceeds delay.
	/// </summary>
	protected IEnumerator WaitForSuperAction(float delay, bool canForceQuit = true) {
		float time = 0f;
		while(true) {
			yield return null;
			if(forceQuit && canForceQuit) {
				break;
			}
			if(isAnyPausing && (!isSuperAction || isOppPausing)) {
				continue;
			}
			time += MatchManager.instance.deltaTime;
			if(time > delay) {
				break;
			}
		}
	}
	/// <summary>
	/// Runs the callback after the wait unless the action was force-quit during it.
	/// </summary>
	protected IEnumerator WaitForSuperAction(float delay, Action<Hero> action, Hero hero, bool canForceQuit = true) {
		yield return StartCoroutine(WaitForSuperAction(delay, canForceQuit));
		if(canForceQuit && forceQuit) {
			yield break;
        }
		action(hero);
	}
	protected IEnumerator WaitForSuperAction(float delay, Action<List<Hero>> action, List<Hero> heroes, bool canForceQuit = true) {
		yield return StartCoroutine(WaitForSuperAction(delay, canForceQuit));
		if(canForceQuit && forceQuit) {
			yield break;
        }
		action(heroes);
	}
	protected IEnumerator WaitForSuperAction(float delay, Action action, bool canForceQuit = true) {
		yield return StartCoroutine(WaitForSuperAction(delay, canForceQuit));
		if(canForceQuit && forceQuit) {
			yield break;
        }
		action();
	}

	protected MatchObject _BuildMFX(string fx) {
		return new MatchObject(fx) {
			position = mHero.position,
		};
	}
	/// <summary>
	/// Uses the match's current fxID as the identifier of the FX pushed in this birth frame.
	/// </summary>
	protected void _BuildDMoveEffect(string fx, Vector3 position, params object[] args) {
		int fxID = MatchManager.instance.fxID;
		MatchManager.instance.PushFrameData(new FMFXBirth(fxID, this, fx, position, args));
	}

	private Dynamic_MonoBehaviour _aMoveEffect;
	/// <summary>
	/// First dynamic component on this object whose family is MoveEffect, cached once found.
	/// </summary>
	public Dynamic_MonoBehaviour aMoveEffect {
		get {
			if(_aMoveEffect == null) {
				_aMoveEffect = Array.Find(dynamics, it => it.family == "MoveEffect");
			}
			return _aMoveEffect;
		}
	}
	private Dynamic_MonoBehaviour[] _dynamics;
	public Dynamic_MonoBehaviour[] dynamics {
		get {
			if(_dynamics == null) {
				_dynamics = gameObject.GetComponents<Dynamic_MonoBehaviour>();
			}
			return _dynamics;
		}
	}

	public void addFx(string fx , Hero hero) {
		// Queues full-strength effects (magnify 100) on the single hero.
		MatchManager.instance.match.PushEffects(this, new List<Hero>(){hero}, 100, mHero.randomIndex);
	}

	public virtual bool IsRealSuperAcion() {
		return isSuperAction;
	}

	/// <summary>
	/// Subscribed to the proxy's order-over event in _Start.
	/// </summary>
	private void _Reset() {
		_resetBeReplaced = -1;
		_resetReplaced = -1;
	}
}
