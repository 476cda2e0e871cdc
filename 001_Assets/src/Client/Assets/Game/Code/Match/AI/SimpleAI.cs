/*
 * Chooses which of a hero's skills to cast and when. On spawn, three configured slot lists from
 * layout become HeroAction lists, and these are filtered by the hero's grade into unlocked lists.
 * onceOrders is used first, and actionOrders takes over when the sequence wraps. Each update first
 * tries the super action through a 1.5-second delayed coroutine. It then accumulates
 * attack-speed-scaled time and, once the current skill's CD has passed, casts pending pre-actions
 * or the next skill in order. That choice is adjusted for insertion, replacement, netting, silence
 * and senescence. HeroAI reads GetActionRange and CanDoPreAction to decide where to stand.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SimpleAI : ActionAI {
	/// <summary>
	/// attackTimeScale within ±1e-9 counts as zero.
	/// </summary>
	private const float EPSINON = 0.000000001f;
	public const float HEALTH_STANDTARD = 0.3f;
	/// <summary>
	/// Set when the delayed super-action coroutine starts and cleared after its 1.5 s wait, so only
	/// one coroutine runs at a time.
	/// </summary>
	private bool _isCheck = false; //标识技能CD状态
	private const int GRADE_NEED = 2;//自动释放大招所需的等阶
	#region 配置
	public Dynamic_MonoBehaviour layout;
	protected List<HeroAction> _preAction;
	protected List<HeroAction> _unlockpreAction;
	protected int _preActionIndex;
	protected List<HeroAction> _actionOrders;
	protected List<HeroAction> _unlockActionOrders;
	protected List<HeroAction> _onceOrders;
	protected List<ActionAIExtension> _actionAIExtension;
	
	// 技能顺序
	public int[] preAction {
		get {
			return layout.GetEnums("preAction");
		}
	}
	
	public int[] actionOrders {
		get {
			return layout.GetEnums("actionOrders");
		}
	}
	
	public int[] onceOrders {
		get {
			return layout.GetEnums("onceOrders");
		}
	}
	
	#endregion
	
	/// <summary>
	/// Skill whose actionRange GetActionRange reports; it points at the pending pre-action or the
	/// order just cast.
	/// </summary>
	private HeroAction _nextAction;
	/// <summary>
	/// Last cast skill; the next cast writes its own actionRange into this one's replayActionRange.
	/// </summary>
	private HeroAction oldAction;
	private HeroAction _superAction;
	
	private HeroAction superAction {
		get {
			if(_superAction == null) {
				_superAction = mHero.actions.Find(a => a.isSuperAction);
			}
			return _superAction;
		}
	}
	
	private int _currentIndex = 0;
	/// <summary>
	/// The first _ExcuteAction in an order only arms this delay of attackDelay * 0.01 s, so 50
	/// gives 0.5 s. _isDelayStart stays set until the order ends, so later casts are not delayed.
	/// </summary>
	private float _delay = -1f;
	private bool _isActionExcutedSuccess = false;						// 前一技能是否执行成功
	private bool _isReplace = false;											// 是否替换
	private int _oldIndex = 0;														// 替换前的索引
	
	/// <summary>
	/// Starts at 10 so the first CD check passes. It is compared as _time * 100 against CD, so CD
	/// 150 needs 1.5 at attack scale 1.
	/// </summary>
	private float _time = 10.0f;													// 用于控制技能释放间隔
	public float time {
		get {
			return _time;
		}
		set {
			_time = value;
		}
	}
	private bool _isDelayStart = false;
	
	private System.Type[] _disableActionStateEffects;
	
	protected override void _Awake()
	{
		base._Awake();
		
		_preActionIndex = 0;
		
		mHero.spawned += mHero_spawned;
		
		_proxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
		
		HeroAction.afterAnyAttack += HeroAction_afterAnyAttack;
		
		_disableActionStateEffects = new System.Type[] { typeof(Exiled), typeof(Frozen), typeof(InPetrifaction), typeof(Stunned), typeof(Polymorphed) };
	}
	
	/// <summary>
	/// Resets the cast cycle for a new order and, once the hero has spawned, rebuilds the unlocked
	/// list from onceOrders.
	/// </summary>
	void _dotaProxy_onCurrentOrderOver()
	{
		_isDelayStart = false;
		_delay = -1f;
		_currentIndex = 0;
		_isActionExcutedSuccess = false;
		_time = 10.0f;
		_isReplace = false;
		if(_haveSpawned) {
			SetOnceOrders();
			if(_unlockpreAction.Count > 0) {
				_nextAction = _unlockpreAction[0];
			} else if (_unlockActionOrders.Count > 0) {
				_aiAction = _unlockActionOrders[0];
			}
		}
	}
	
	/// <summary>
	/// A forced quit of a skill that wants a retry marks failure, so the next cycle repeats the
	/// same index, unless the super action is running.
	/// </summary>
	void HeroAction_afterAnyAttack(Hero attacker, List<Hero> targets, HeroAction action)
	{
		// 如果技能被打断
		if(attacker == mHero && action.forceQuit && action.againIfExecuteFail) {
			if(mHero.superAction == null || !mHero.superAction.isRunning) {
				_isActionExcutedSuccess = false;
			}
		}
	}
	private bool _haveSpawned = false;//英雄出现过标志

	void mHero_spawned (Hero hero)
	{
		_preAction = new List<HeroAction>();
		for (int i = 0; i < preAction.Length; i++) {
			_preAction.Add(mHero.actions.Find(it => it.skillPos == (SkillPos)preAction[i]));
		}

		_actionOrders = new List<HeroAction>();
		for (int i = 0; i < actionOrders.Length; i++) {
			_actionOrders.Add(mHero.actions.Find(it => it.skillPos == (SkillPos)actionOrders[i]));
		}
		
		_onceOrders = new List<HeroAction>();
		for (int i = 0; i < onceOrders.Length; i++) {
			_onceOrders.Add(mHero.actions.Find(it => it.skillPos == (SkillPos)onceOrders[i]));
		}
		
		// Unlocked lists are built only on the first spawn, while _unlockActionOrders is still
		// null; later orders rebuild them in _dotaProxy_onCurrentOrderOver.
		if(_unlockActionOrders == null) {
			_unlockpreAction = _preAction.FindAll(a => a.lowestGrade <= mHero.grade);
			SetOnceOrders();
		}
		_actionAIExtension = this.GetComponents<ActionAIExtension>();
		
		if(_unlockpreAction.Count > 0) {
			_nextAction = _unlockpreAction[0];
		} else if(_unlockActionOrders.Count > 0) {
			_aiAction = _unlockActionOrders[0];
		}
		_haveSpawned = true;
	}

	/// <summary>
	/// Unlocks onceOrders skills at or below the hero's grade, falling back to actionOrders when
	/// none qualify.
	/// </summary>
	public void SetOnceOrders() {
		_unlockActionOrders = _onceOrders.FindAll(a => a.lowestGrade <= mHero.grade);

		//判断是否被封印，如果根据grade没有技能可用的情况不报错，用actionOrder里面的技能去执行
		if (_unlockActionOrders.Count <= 0) {
			Log.Debug( "英雄"+ mHero.gameObject.name + "的SimpleAI中的onceOrders没有可用技能,英雄当前等阶" + mHero.grade);
			SetActionOrders ();
			return;
		}
		if(_unlockActionOrders.Count > 0) {
			_aiAction = _unlockActionOrders[0];
		}
	}		

	/// <summary>
	/// When no skill qualifies, the unlocked list stays empty and _aiAction keeps its old value.
	/// </summary>
	public void SetActionOrders() {
		_unlockActionOrders = _actionOrders.FindAll(a => a.lowestGrade <= mHero.grade);

		//判断是否被封印
		if (_unlockActionOrders.Count <= 0) {
			Log.Debug( "英雄"+ mHero.gameObject.name + "的SimpleAI中的actionOrders没有可用技能,英雄当前等阶" + mHero.grade);
			return;
		}
		if(_unlockActionOrders.Count > 0) {
			_aiAction = _unlockActionOrders[0];
		}
	}
	protected override void _Destroy()
	{
		if(_proxy != null) {
			mHero.spawned -= mHero_spawned;
			_proxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
			HeroAction.afterAnyAttack -= HeroAction_afterAnyAttack;
		}
		
		base._Destroy();
	}
	
	/// <summary>
	/// Waits until more than 1.5 s of match time have passed, then rechecks every condition, since
	/// energy or state may have changed meanwhile.
	/// </summary>
	private IEnumerator _delayToDoSuperaction(HeroAction action)
	{
		// 延迟1.5秒后再释放大招
		var time = 0.0f;
		while (true) {
			yield return null;
			time = time + MatchManager.instance.deltaTime;
			if (time > 1.5f)
			{
				_isCheck = false;
				break;
			}
		}
		if(_CheckSuperAction() && !MatchManager.instance.match.ExistUnExcuteAction 
			&& !mHero.ExistStateEffect(_disableActionStateEffects) 
			&& mHero.state == HeroState.IDLE) {
			// 黑暗之眼（虚空假面）大技能执行范围
			if (mHero.baseData.tplID == 10003) {
				if (isExsitHealthLessThanStandard()) {
					action.Do();
				}
			} else {
				action.Do();
			}
		}
	}
	/// <summary>
	/// Enemies are OppHeroes for team 1 and myHeroes otherwise. For example, 250 of 1000 health is
	/// 0.25, which counts.
	/// </summary>
	public bool isExsitHealthLessThanStandard() {
		var heroes = new List<Hero>();
		heroes = mHero.teamID == 1?MatchManager.instance.OppHeroes:MatchManager.instance.myHeroes;
		var isExsit = heroes.Exists(item => item.state != HeroState.DEAD && (float)item.health / (float)item.maxHealth <= HEALTH_STANDTARD);
		return isExsit;
	}
	/// <summary>
	/// Order over and QTE pause stop everything. The super action and one template's auto cast come
	/// before the cooldown check, so they do not wait on it.
	/// </summary>
	protected override void _OnUpdate()
	{
		if(_proxy.isCurrentOrderOver) {
			return;
		}
		//英雄选择QTE界面时停止ai
		if(MatchManager.instance.match.isQtePause) {
			return;
		}

		if(_CheckSuperAction()) {
			if(MatchManager.instance.match.ExistUnExcuteAction) {
				return;
			}		
			if(mHero.ExistStateEffect(_disableActionStateEffects)) {
				return;
			}
			if (_isCheck) {
				return;
			}
			if (mHero.state != HeroState.IDLE)//英雄不是准备状态
				return;
			// 黑暗之眼（虚空假面）大技能执行范围
			if (mHero.baseData.tplID == 10003) {
				if (isExsitHealthLessThanStandard()) {
					_isCheck = true;
					StartCoroutine(_delayToDoSuperaction(superAction));
					return;
				}
			} else {
				_isCheck = true;
				StartCoroutine(_delayToDoSuperaction(superAction));
				return;
			}
		}
		// For this template, the B-slot skill is cast whenever the hero can act and canStimulant
		// is false, but only for opponents or in auto mode.
		if (mHero.baseData.tplID == 10051 && mHero.grade >= GRADE_NEED) {//发条先生 2阶之后会自动释放大招
			var aa = mHero.actions.Find(a => a.skillPos == SkillPos.B);
			if (aa != null && !mHero.canStimulant) {
				var bb = !mHero.isRealMine || _proxy.isAuto;
				var cc = bb && mHero.CanDoAction();
				if (bb && cc) {
					if(MatchManager.instance.match.ExistUnExcuteAction) {
						return;
					}		
					if(mHero.ExistStateEffect(_disableActionStateEffects)) {
						return;
					}
					aa.Do();//自动执行大招
					return;
				}
			}
		}
		
		// Counts down the first-cast delay; the frame it reaches zero falls through to casting.
		if(_isDelayStart && _delay > 0f) {
			_delay -= MatchManager.instance.deltaTime;
			if(_delay > 0f) {
				return;
			}
		}
		if(mHero.state == HeroState.DYING) {
			return;
		}
		// psp tolua 受攻速是0时，大招无法释放，作如下修改
		if(mHero.attackTimeScale >= -EPSINON && mHero.attackTimeScale <= EPSINON) {
			return;
		}
		// psp 受攻速影响（攻速没有值）
		_time += MatchManager.instance.deltaTime * mHero.attackTimeScale;
		if(_currentIndex < _unlockActionOrders.Count && _time * 100 < _unlockActionOrders[_currentIndex].CD) {
			return;
		}
		
		if(!isEnabled) {
			return;
		}
		
		if(MatchManager.instance.match.ExistUnExcuteAction) {
			return;
		}		
		if(mHero.ExistStateEffect(_disableActionStateEffects)) {
			return;
		}
		// 预定机制
		if(mHero.isTurnStart && CanDoPreAction()) {
				if(_unlockpreAction.Count > 0) {
				_ExcutePreAction(_preActionIndex);
				_preActionIndex++;
			}
			
			if(_preActionIndex >= _unlockpreAction.Count) {
				mHero.isTurnStart = false;
				_preActionIndex = 0;
				_nextAction = _unlockActionOrders[0];
			} else {
				_nextAction = _unlockpreAction[_preActionIndex];
			}
			return;
		}
		
		if(HeroAction.isAnyPausing) {
			return;
		}
		
		if(_unlockActionOrders.Count < 1) {
			return;
		}
		
		if(mHero.state != HeroState.IDLE) {
			return;
		}
		
		if(mHero.GetComponent<CannotAction>() != null) {
			return;
		}
		if(_isReplace) { //_isReplace初始状态为false

			// Resume from the slot that was replaced last cycle.
			_currentIndex = _oldIndex;
			_isReplace = false;
		}
		// Default is the slot after the current one; InsertHeroActions may change both values.
		var index = _currentIndex + 1;
		var insertHeroAction = mHero.GetComponent<InsertHeroActions>();
		#region 招式插入
		// 英雄身上有该插入式的招式，则优先越过顺序序列中指定的招式，触发指定技能
		if(insertHeroAction != null) {
			insertHeroAction.Apply(_unlockActionOrders, ref index, ref _currentIndex);
		}
		#endregion
		// A failed or interrupted cast repeats the same slot.
		if(!_isActionExcutedSuccess) {
			index = _currentIndex;
		}
		// Wrapping switches to actionOrders. Example: with 3 unlocked and current 2, index 3
		// becomes 0 on the rebuilt list.
		if(_unlockActionOrders.Count <= index) // 如果序号超出范围
		{
			index = 0;
			SetActionOrders();
			if(_unlockActionOrders.Count < 1) {
				return;
			}
		}
		
		_isReplace = false;
		
		// A replaceable slot yields to the first skill marked canReplaced, and the slot is kept in
		// _oldIndex.
		if(_unlockActionOrders[index].canBeReplaced) {
			_oldIndex = index;
			int replaceIndex = _GetReplaceActionIndex();
			if(replaceIndex >= 0) {
				index = replaceIndex;
				_isReplace = true;
			}
		}
		if (!_CanDoAction(index)) {
			return;
		}
		
		// -1 means no skill passes the silence and senescence checks, so nothing is cast.
		index = _AdjustEnabledAction(index);
		if(index >= 0) {
			_ExcuteAction(index);
			_nextAction = _unlockActionOrders[(index >= _unlockActionOrders.Count) ? 0 : index];
		}
		
	}
	
	/// <summary>
	/// While netted, a non-magic damage skill is skipped by recording it as cast: _time resets and
	/// the next cycle moves past it.
	/// </summary>
	private bool _CanDoAction(int actionIndex) {
		//英雄被网住时跳过非魔法技能
		if (mHero.GetComponent<Netted>() != null) {
			if (_unlockActionOrders[actionIndex].damageEffect != null && !_unlockActionOrders[actionIndex].damageEffect.isMagic) {
				_currentIndex = actionIndex;
				_time = 0f;
				_isActionExcutedSuccess = true;
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Example: an x of 1.5 gives 150, so a pre-action range of 200 allows it.
	/// </summary>
	public bool CanDoPreAction()
	{
		return mHero.isTurnStart && _preActionIndex < _unlockpreAction.Count && Mathf.Abs(matchObject.position.x) * 100 < GetActionRange();
	}
	
	/// <summary>
	/// Range priority is the replay value, then HuanCiChangeAnimation's range, then _nextAction. It
	/// returns -1 when none is known, which HeroAI replaces with attackDistance.
	/// </summary>
	public int GetActionRange() 
	{
		//如果在replay状态（no ai)，则取回放的攻击范围
		if(_proxy != null && _proxy.isReplay) {
			return mHero.replayActionRange;
		}
		if(mHero.GetComponent<HuanCiChangeAnimation>() != null) {
			return mHero.GetComponent<HuanCiChangeAnimation>().actionRange;
		}
		if(_nextAction == null) {
			return -1;
		}
		return _nextAction.actionRange;
	}
	/// <summary>
	/// 获取可以替换的技能的索引
	/// </summary>
	/// <returns>The re place action index.</returns>
	private int _GetReplaceActionIndex()
	{
		// First unlocked skill with canReplaced set, or -1.
		int index = _unlockActionOrders.FindIndex(p =>
		                                          {
			bool result = true;
			return p.canReplaced == result;
		});
		
		return index; 
	}
	
	/// <summary>
	/// Player heroes qualify only in auto mode; opponents always do.
	/// </summary>
	private bool _CheckSuperAction() 
	{
		//能量满并且英雄可以释放大招
		return superAction != null && mHero.energy >= mHero.maxEnergy && (!mHero.isRealMine || _proxy.isAuto) && mHero.CanDoSuperAction();
	}
	
	private void _ExcuteAction(int index)
	{
		if(!_isDelayStart) {
			_isDelayStart = true;
			_delay = mHero.attackDelay  * 0.01f;
			return;
		}
		
		_currentIndex = index;
		_time = 0f;
		_isActionExcutedSuccess = true;
		if(oldAction != null) {
			oldAction.replayActionRange = _unlockActionOrders[_currentIndex].actionRange;
		}
		oldAction = _unlockActionOrders[_currentIndex];
		_unlockActionOrders[_currentIndex].Do();
	}
	
	/// <summary>
	/// Resets _time but not _currentIndex, so the order cycle resumes where it was.
	/// </summary>
	private void _ExcutePreAction(int index)
	{
		_time = 0f;
		_unlockpreAction[index].Do();
	}
	
	/// <summary>
	/// When silenced it needs a skill that cannot be silenced, and when senescent one with magic
	/// Damage. It scans from index to the end, then from 0. The flags persist, so with both effects
	/// it returns the first slot by which both have been seen.
	/// </summary>
	private int _AdjustEnabledAction(int index)
	{
		bool isSilenced = mHero.ExistStateEffect(typeof(Silenced));
		bool isSenescense = mHero.ExistStateEffect(typeof(Senescence));
		if(!isSilenced && !isSenescense) {
			return index;
		}
		
		bool isFindSilencedAction = false;
		bool isFindSenescenseAction = false;
		for(int i = index; i < _unlockActionOrders.Count; i ++) {
			Damage damage = _unlockActionOrders[i].GetComponent<Damage>();
			if(isSilenced && !_unlockActionOrders[i].canBeSilended) {
				isFindSilencedAction = true;
			}
			if(isSenescense && damage != null && damage.isMagic) {
				isFindSenescenseAction = true;
			}
			
			if((!isSilenced || isFindSilencedAction) && (!isSenescense || isFindSenescenseAction)) {
				return i;
			}
		}
		
		for(int i = 0; i < index; i ++) {
			Damage damage = _unlockActionOrders[i].GetComponent<Damage>();
			if(isSilenced && !_unlockActionOrders[i].canBeSilended) {
				isFindSilencedAction = true;
			}
			if(isSenescense && damage != null && damage.isMagic) {
				isFindSenescenseAction = true;
			}
			
			if((!isSilenced || isFindSilencedAction) && (!isSenescense || isFindSenescenseAction)) {
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// First skill after _currentIndex that cannot be silenced, wrapping around to include
	/// _currentIndex itself; -1 if none.
	/// </summary>
	private int _CheckDisableSilencedAction()
	{
		for(int i = _currentIndex + 1; i < _unlockActionOrders.Count; i ++) {
			if(!_unlockActionOrders[i].canBeSilended) {
				return i;
			}
		}
		
		for(int i = 0; i <= _currentIndex; i ++) {
			if(!_unlockActionOrders[i].canBeSilended) {
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Every extension must approve; with none the result is true.
	/// </summary>
	private bool _CheckExtensionEquirement(HeroAction action)
	{
		bool result = true;
		foreach(ActionAIExtension extension in _actionAIExtension) {
			result = result && extension.CanExcute(action);
		}
		
		return result;
	}
	/// <summary>
	/// Determines whether this instance has super action next.
	/// </summary>
	/// <returns><c>true</c> if this instance has super action next; otherwise, <c>false</c>.</returns>
	public bool HasSuperActionNext()
	{
		// True when the last super action in the list is at or after the current slot, or the
		// pre-replace slot. For example, last super at 3 and current 1 gives true.
		if(_unlockActionOrders != null) {
			var maxSuperIndex = _unlockActionOrders.FindLastIndex(it => it.isSuperAction);
			if(_isReplace) {
				return maxSuperIndex >= _oldIndex;
			}
			return maxSuperIndex >= _currentIndex;
		}
		return false;
	}
}
