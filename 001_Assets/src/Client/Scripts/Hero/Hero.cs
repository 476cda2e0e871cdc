/*
 * Models one combatant in a frame-recorded battle. It keeps masked stat values built from base
 * data plus equipment, and runs each stat through the attached and global property effects on
 * every read. It also tracks health, energy, state and animation, but applies no visible change
 * directly: each one is pushed to MatchManager as frame data such as birth, position, animation,
 * color, FX and death. Setup is ordered: _Awake registers the hero and caches the proxy and
 * actions, then _Start derives stats, assigns health and energy, seeds the random cursor and
 * subscribes to the static HeroAction pause and super-attack events, which _Destroy removes again.
 * Health reaching zero leads to _Die and the _Funeral coroutine, while pause events dim and freeze
 * heroes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class Hero : MatchBehavior
{
	/// <summary>
	/// Used for the boss FScale in ResetScale and also as the multiplier on superActionDistance in
	/// the range checks of every hero, boss or not.
	/// </summary>
	public const float mBossScale = 1.2f;
	public const string ANIMATION_SUFFIX = "_animation";
	/// <summary>
	/// Rates are expressed against 10000: in maxHealth, cure and the speeds, an add value of 2000
	/// turns 1000 into 1000 * 12000 / 10000 = 1200.
	/// </summary>
	public const int RATE_BASE = 10000;
	/// <summary>
	/// Divides percent-style adds such as addDodge, scales Random results, and bounds the fixed
	/// random index.
	/// </summary>
	public const int RATE_PERCENT_BASE = 100;
	public const float TO_SECOND = 0.01f;
	public const float TO_METER = 0.01f;
	/// <summary>
	/// Crit damage starts at 200 before the critDamagePercent effect chain is applied.
	/// </summary>
	private const int BASE_CRIT_DAMAGE_PERCENT = 200;
	
	public delegate void HeroDataEventHandler(Hero hero);
	public delegate void HeroEventHandler();
	
	/// <summary>
	/// Shared registry of live heroes, filled in _Awake and emptied in _Destroy. The alive checks,
	/// GetNearOpp, QTE targeting and PauseAllHero all scan it.
	/// </summary>
	public static List<Hero> allHeros = new List<Hero>();
	
	public Dynamic_MonoBehaviour aHero;
	
	private List<HeroAction> _actions;
	private HeroAction _superAction;
	
	/// <summary>
	/// Signed order value set in _Awake from the absolute dynamic id, negated when that id is even.
	/// </summary>
	private int _queue = 0;
	
	private HeroAnimation _heroAnimation;
	private bool _isAnimationLoop = false;
	/// <summary>
	/// Remaining time of a non-looping animation, counted down in _OnUpdate.
	/// </summary>
	private float _delay = 0.0f;
	private float _animationTimeScale;
	private Color _animationColor = Color.white;
	private Vector3 _animationHSV = Vector3.zero;
	
	/// <summary>
	/// These stat fields hold values written by _FactorValue in _Start and must be read only
	/// through _UnFactorValue, as the base* properties do.
	/// </summary>
	private int _attack;
	private int _magic;
	private int _defense;
	private int _antiMagic;
	private int _phyCrit;
	private int _magicCrit;
	private int _hpSpeed;
	private int _mpSpeed;
	private int _phyPen;
	private int _magicPen;
	private int _vampire;
	private int _cure;
	private int _dodge;
	private int _energyCostDec;
	private int _attackDistance;
	private int _attackSpeed;
	private int _moveSpeed;
	/// <summary>
	/// The defaults 50 and 1 are stored unmasked. They read back unchanged only while both factors
	/// are still zero, that is, before _Start.
	/// </summary>
	private int _maxHealth = 50;
	private int _maxEnergy = 1;
	/// <summary>
	/// addSkillLevel, silenceDefend, desTimer and equipHitrate are plain equipment sums and are
	/// stored without masking.
	/// </summary>
	private int _addSkillLevel;
	private float _silenceDefend;
	private float _desTimer;
	private int _equipHitrate;
	/// <summary>
	/// Cursor into dotaProxy.randoms that Random advances. _fixRandomIndex is the fixed slot read
	/// by FixRandom; _Start derives both from the dynamic id.
	/// </summary>
	private int _randomIndex;
	private int _fixRandomIndex;
	[System.NonSerialized]
	public int hurtOther = 0;
	public bool isTurnStart = false;
	public bool isOnceOrders = false;
	public bool canMove = false;
	public bool canUp = false;
	public bool isOut = false;
	/// <summary>
	/// The default of 100 is replaced by baseData.baseSuperActionDistance in _Start.
	/// </summary>
	private int _superActionDistance = 100;
	
	public GameObject Effect;
	public bool padBody = false;
	public ArmorBar ArmorBar;
	public bool isMeiHuo = false;

	//hit move ==
	public bool isHurt = false;
	public bool allMiss = false;
	public bool isPartner = false;
	private int heroCalcSpaceDistance = 10043;
	[System.NonSerialized]
	public bool isSuperMove = true; 
	/// <summary>
	/// Multiplies moveSpeed while isSuperMove is set, so a speed of 300 becomes 420.
	/// </summary>
	public float superMoveCoefficient = 1.4f;
	
	//solder
	public bool canStimulant = false;
	public bool isSummoned = false;
	public bool isFirstTime = false;
	public Herostage heroStage;
	/// <summary>
	/// Multiplies moveOutSpeed, so a speed of 300 gives 510.
	/// </summary>
	public float walkOutCoefficient = 1.7f;
	public bool fxactive = false;
	public List<GameObject> shadowLists = new List<GameObject>();
	public List<GameObject> shadows = new List<GameObject>();
	public int replayActionRange = -1;

	/// <summary>
	/// Read from the hero config in _Awake and flipped only by TurnFace.
	/// </summary>
	private bool _isFacingRight = true;
	public bool isFacingRight
	{
		get
		{
			return _isFacingRight;
		}
	}
	/// <summary>
	/// This property and the sound, death and timing properties below read from aHero on every
	/// access and are not cached.
	/// </summary>
	public string hurtFX
	{
		get
		{
			return aHero.GetString("hurtFX");
		}
	}
	public string deathFX
	{
		get
		{
			return aHero.GetString("deathFX");
		}
	}
	public EffectPos deathFXPos
	{
		get
		{
			return (EffectPos)aHero.GetEnum("deathFXPos");
		}
	}
	public string hurtSFX
	{
		get
		{
			return aHero.GetString("hurtSFX");
		}
	}
	public string deathSFX
	{
		get
		{
			return aHero.GetString("deathSFX");
		}
	}
	public float cMpByDamage
	{
		get
		{
			return aHero.GetFloat("cMpByDamage");
		}
	}
	public int attackDelay
	{
		get
		{
			return aHero.GetInt("attackDelay");
		}
	}
	/// <summary>
	/// Indexed by the integer value of a HeroAnimation in SetAnimation; a missing entry means a
	/// duration of 0.
	/// </summary>
	public float[] durations
	{
		get
		{
			return aHero.GetFloats("durations");
		}
	}

	public List<HeroAction> actions
	{
		get
		{
			return _actions;
		}
	}
	
	/// <summary>
	/// Returns the first action that is running and not force-quit, in the order
	/// GetComponentsInChildren gave in _Awake, or null when there is none.
	/// </summary>
	public HeroAction mAction
	{
		get
		{
			return _actions.Find(a => a.isRunning && !a.forceQuit);
		}
	}
	
	public HeroAction superAction
	{
		get
		{
			return _superAction;
		}
	}
	
	public int queue
	{
		get
		{
			return _queue;
		}
	}
	
	//animation
	public HeroAnimation heroAnimation
	{
		get
		{
			return _heroAnimation;
		}
	}
	
	public float animationTimeScale
	{
		get
		{
			return _animationTimeScale;
		}
	}
	
	public Color animationColor
	{
		get
		{
			return _animationColor;
		}
		set
		{
			_animationColor = value;
		}
	}

	public Vector3 animationHSV
	{
		get
		{
			return _animationHSV;
		}
	}

	public int addSkillLevel
	{
		get
		{
			return _addSkillLevel;
		}
	}
	
	public float silenceDefend
	{
		get
		{
			return _silenceDefend;
		}
	}

	public float desTimer
	{
		get
		{
			return _desTimer;
		}
	}
	
	public int equipHitrate
	{
		get
		{
			return _equipHitrate;
		}
	}
	
	public int grade
	{
		get
		{
			return dynamicData.grade;
		}
	}
	
	public int baseStrength
	{
		get
		{
			return baseData.strength;
		}
	}
	
	public int baseAgility
	{
		get
		{
			return baseData.agility;
		}
	}
	
	public int baseIntelligence
	{
		get
		{
			return baseData.intelligence;
		}
	}
	
	/// <summary>
	/// The base* properties only unmask stored values and include no effects; the unprefixed
	/// properties below add the effect chain on top.
	/// </summary>
	public virtual int maxEnergy
	{
		get
		{
			return _UnFactorValue(_maxEnergy);
		}
	}
	
	public virtual int baseAttack
	{
		get
		{
			return _UnFactorValue(_attack);
		}
	}
	
	public virtual int baseMagic
	{
		get
		{
			return _UnFactorValue(_magic);
		}
	}
	
	public virtual int baseDefense
	{
		get
		{
			return _UnFactorValue(_defense);
		}
	}
	
	public virtual int baseAntiMagic
	{
		get
		{
			return _UnFactorValue(_antiMagic);
		}
	}
	
	public virtual int basePhyCrit
	{
		get
		{
			return _UnFactorValue(_phyCrit);
		}
	}
	
	public int baseCritDamagePercent
	{
		get
		{
			return BASE_CRIT_DAMAGE_PERCENT;
		}
	}
	
	public int baseMagicCrit
	{
		get
		{
			return _UnFactorValue(_magicCrit);
		}
	}
	
	public int baseHpSpeed
	{
		get
		{
			return _UnFactorValue(_hpSpeed);
		}
	}
	
	public int baseMpSpeed
	{
		get
		{
			return _UnFactorValue(_mpSpeed);
		}
	}
	
	public int basePhyPen
	{
		get
		{
			return _UnFactorValue(_phyPen);
		}
	}
	
	public int baseMagicPen
	{
		get
		{
			return _UnFactorValue(_magicPen);
		}
	}
	
	public int baseVampire
	{
		get
		{
			return _UnFactorValue(_vampire);
		}
	}
	
	public int baseCure
	{
		get
		{
			return _UnFactorValue(_cure);
		}
	}
	
	public int baseDodge
	{
		get
		{
			return _UnFactorValue(_dodge);
		}
	}
	
	public int energyCostDec
	{
		get
		{
			return _UnFactorValue(_energyCostDec);
		}
	}
	
	public int attackDistance
	{
		get
		{
			return _UnFactorValue(_attackDistance);
		}
	}
	
	public int baseAttackSpeed
	{
		get
		{
			return _UnFactorValue(_attackSpeed);
		}
	}
	
	public int baseMoveSpeed
	{
		get
		{
			return _UnFactorValue(_moveSpeed);
		}
	}
	
	public int superActionDistance
	{
		get
		{
			return _superActionDistance;
		}
	}
	
	//states
	public int randomIndex
	{
		get
		{
			return _randomIndex;
		}
		set
		{
			_randomIndex = value;
		}
	}
	/// <summary>
	/// Uses realTeamID, so a persuaded hero still counts for its original side.
	/// </summary>
	public static bool IsMyHeroAlive
	{
		get
		{
			return allHeros.Exists(h => h.isRealMine && h.state != HeroState.Death);
		}
	}

	public static bool IsOppHeroAlive
	{
		get
		{
			return allHeros.Exists(h => !h.isRealMine && h.state != HeroState.Death);
		}
	}
	/// <summary>
	/// True only for a boss with a super action that is still running but has been force-quit.
	/// </summary>
	public bool isSuperActionBeStop
	{
		get
		{
			return actions.Exists(a=>a.isRunning && a.isSuperAction && a.forceQuit) && isBoss;
		}
	}
	
	public bool isMyHeroAlive
	{
		get
		{
			return IsMyHeroAlive;
		}
	}
	
	public bool isOppHeroAlive
	{
		get
		{
			return IsOppHeroAlive;
		}
	}
	
	/// <summary>
	/// Compares exact runtime types, so a subclass of a listed type does not match. Returns false
	/// when no types are given or no StateEffect is attached.
	/// </summary>
	public bool ExistStateEffect(params System.Type[] types)
	{
		if(types.Length < 1)
		{
			return false;
		}

		List<StateEffect> list = new List <StateEffect>(GetComponents<StateEffect>());
		foreach(StateEffect se in list)
		{
			foreach(System.Type type in types)
			{
				if(se.GetType() == type)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Applies the same gate as CanDoAction, then also refuses while HuanCiChangeAnimation is
	/// attached and, under SimpleAI, while a super action is already queued next. Any failing check
	/// returns false.
	/// </summary>
	public bool CanDoSuperAction()
	{
		if(dotaProxy.isCurrentOrderOver)
		{
			return false;
		}
		
		if(state == HeroState.Death)
		{
			return false;
		}
		
		if(state == HeroState.Stop)
		{
			return false;
		}
		
		if(state == HeroState.Summon)
		{
			return false;
		}

		if (ExistStateEffect (typeof(Silenced), typeof(Stunned), typeof(Locked), typeof(InPetrifaction)))
		{
			return false;
		}
		
		if(GetComponent<CannotAction>() != null)
		{
			return false;
		}
		
		Hero nearOpp = GetNearOpp();
		if(nearOpp == null)
		{
			return false;
		}
		// Positions are scaled by 100 before being compared with superActionDistance * 1.2. With
		// the default of 100, an opponent 1.1 away gives 110 < 120 and passes, while 1.3 away
		// gives 130 and fails.
		bool isDistance = Mathf.Abs(matchObject.position.x - nearOpp.matchObject.position.x)*100 < superActionDistance*mBossScale;
		if(!isDistance)
		{
			return false;
		}
		//添加幻化条件
		if(GetComponent<HuanCiChangeAnimation>() != null)
		{
			return false;
		}
		if(actionAI != null && actionAI is SimpleAI)
		{
			return !((SimpleAI)actionAI).HasSuperActionNext();
		}
		
		return true;
	}

	public bool CanDoAction()
	{
		if(dotaProxy.isCurrentOrderOver)
		{
			return false;
		}
		
		if(state == HeroState.Death)
		{
			return false;
		}
		
		if(state == HeroState.Stop)
		{
			return false;
		}
		
		if(state == HeroState.Summon)
		{
			return false;
		}
		
		if (ExistStateEffect (typeof(Silenced), typeof(Stunned), typeof(Locked), typeof(InPetrifaction)))
		{
			return false;
		}
		
		if(GetComponent<CannotAction>() != null)
		{
			return false;
		}
		
		Hero nearOpp = GetNearOpp();
		
		if(nearOpp == null)
		{
			return false;
		}
		
		bool isDistance = Mathf.Abs(matchObject.position.x - nearOpp.matchObject.position.x)*100 < superActionDistance*mBossScale;
		if(!isDistance)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Scans allHeros for the hero nearest by horizontal distance whose real team differs from this
	/// hero's current teamID, skipping itself and any dead or summoning hero. Returns null when
	/// none qualifies; on a tie the earlier hero is kept because the comparison is strict.
	/// </summary>
	public Hero GetNearOpp()
	{
		Hero nearOpp = null;
		float nearOppDistance = float.MaxValue;
		
		allHeros.ForEach( h => {
			if(h.realTeamID != teamID && h != this && h.state != HeroState.Death && h.state != HeroState.Summon && baseData.tplID != heroCalcSpaceDistance)
			{
				float distance = Mathf.Abs(h.position.x - position.x);
				if(nearOppDistance > distance)
				{
					nearOpp = h;
					nearOppDistance = distance;
				}
			}
			else if(h.realTeamID != teamID && h != this && h.state != HeroState.Death && h.state != HeroState.Summon && baseData.tplID == heroCalcSpaceDistance)
			{
				float distance = Mathf.Abs(h.position.x - position.x);
				if(nearOppDistance > distance)
				{
					nearOpp = h;
					nearOppDistance = distance;
				}
			}
		});
		
		return nearOpp;
	}

	/// <summary>
	/// True while _Funeral runs, so QTE targeting still includes a hero that is dead but still
	/// being buried.
	/// </summary>
	private bool _isFuneraling = false;
	public bool isFuneraling
	{
		get
		{
			return _isFuneraling;
		}
	}

	protected int _health;
	protected int _energy;
	/// <summary>
	/// Starts at -1, which is no named state, so the first SetState always differs and runs
	/// _SetState.
	/// </summary>
	protected HeroState _state = (HeroState)(-1);
	public HeroData baseData;
	private DotaProxy _dotaProxy;
	private ActionAI _actionAI;

	/// <summary>
	/// Masking keys drawn in _Start. They are zero until then, which makes the mask an identity.
	/// </summary>
	private int _factor1 = 0;
	private int _factor2 = 0;

	public virtual HeroState state
	{
		get
		{
			return _state;
		}
		set
		{
			SetState(value, false);
		}
	}
	
	/// <summary>
	/// With force the requested state is used as given. Otherwise GetChangedState keeps Death
	/// sticky and lets StateEffects rewrite the request. _SetState runs only when the result
	/// differs from the current state.
	/// </summary>
	public void SetState(HeroState value, bool force)
	{
		if(force)
		{
			if(_state != value)
			{
				_SetState(value);
			}
		}
		else
		{
			HeroState changedValue = GetChangedState(value);
			if(_state != changedValue)
			{
				_SetState(changedValue);
			}
		}
	}
	
	public virtual HeroType type
	{
		get
		{
			return (HeroType)(-1);
		}
	}
	
	/// <summary>
	/// While a Persuaded effect is attached the hero reports the other side's team ID, so anything
	/// using teamID treats it as switched; realTeamID keeps the original side.
	/// </summary>
	public int teamID
	{
		get
		{
			if (ExistStateEffect (typeof(Persuaded))) {
				if(isRealMine)
				{
					return dotaProxy.oppTeamID;
				}
				else
				{
					return dotaProxy.myTeamID;
				}
			}
			return realTeamID;
		}
	}

	/// <summary>
	/// Returns 0 and logs a message when dynamicData is null.
	/// </summary>
	public int realTeamID
	{
		get
		{
			if(dynamicData != null)
			{
				return dynamicData.other.teamID;
			}
			else
			{
				Log.Debug("realTeamID.dynamicData is null");
				return 0;
			}
		}
	}

	public bool isMine
	{
		get
		{
			return teamID == dotaProxy.myTeamID;
		}
	}

	public bool isRealMine
	{
		get
		{
			return realTeamID == dotaProxy.myTeamID;
		}
	}

	/// <summary>
	/// Folds the value through each modifier in a fixed order: HeroPropertyEffect components, then
	/// IceEffect components, then the global AllHeroPropertyEffect list and the
	/// PartnerPropertyEffect list for that property. Each modifier receives the previous output, so
	/// the order matters when effects both add and multiply.
	/// </summary>
	private int _PropertyChange(HeroProperty property, int value)
	{
		List<HeroPropertyEffect> hpes = new List<HeroPropertyEffect>(GetComponents<HeroPropertyEffect>());
		foreach(HeroPropertyEffect hpe in hpes)
		{
			value = hpe.Change(property, value);
		}

		var ices = new List<IceEffect>(GetComponents<IceEffect>());
		foreach (var ice in ices)
		{
			value = ice.Change(property, value);
		}
		
		if(AllHeroPropertyEffect.allEffects.ContainsKey(property))
		{
			foreach(AllHeroPropertyEffect ahpe in AllHeroPropertyEffect.allEffects[property])
			{
				value = ahpe.Change(property, value, this);
			}
		}

		if(PartnerPropertyEffect.allEffects.ContainsKey(property))
		{
			foreach(PartnerPropertyEffect hpe in PartnerPropertyEffect.allEffects[property])
			{
				value = hpe.Change(property, value, this);
			}
		}

		return value;
	}

	/// <summary>
	/// Float version of the same chain, used by the speeds; it applies no IceEffect step.
	/// </summary>
	private float _PropertyChange(HeroProperty property, float value)
	{
		List<HeroPropertyEffect> hpes = new List<HeroPropertyEffect>(GetComponents<HeroPropertyEffect>());
		foreach(HeroPropertyEffect hpe in hpes)
		{
			value = hpe.Change(property, value);
		}
		
		if(AllHeroPropertyEffect.allEffects.ContainsKey(property))
		{
			foreach(AllHeroPropertyEffect ahpe in AllHeroPropertyEffect.allEffects[property])
			{
				value = ahpe.Change(property, value, this);
			}
		}

		if(PartnerPropertyEffect.allEffects.ContainsKey(property))
		{
			foreach(PartnerPropertyEffect hpe in PartnerPropertyEffect.allEffects[property])
			{
				value = hpe.Change(property, value, this);
			}
		}

		return value;
	}
	
	/// <summary>
	/// This property and the derived stats below rerun the whole effect chain on every read and
	/// clamp negative results to 0.
	/// </summary>
	public int attack
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.Attack, baseAttack));
		}
	}
	
	public int defense
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.Defense, baseDefense));
		}
	}
	
	public int magic
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.Magic, baseMagic));
		}
	}
	
	public int antiMagic
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.AntiMagic, baseAntiMagic));
		}
	}
	
	public int phyCrit
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.PhyCrit, basePhyCrit));
		}
	}
	
	public int critDamagePercent
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.critDamagePercent, baseCritDamagePercent));
		}
	}

	public int decCD
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.decCD, 0));
		}
	}
	
	public int hitRate
	{
		get
		{
			int addRate= _PropertyChange(HeroProperty.HitRate, 0) / RATE_PERCENT_BASE;
			return Mathf.Max(0, _PropertyChange(HeroProperty.HitRate, addRate));
		}
	}
	
	public int vampire
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.Vampire, baseVampire));
		}
	}
	
	public int magicCrit
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.MagicCrit, baseMagicCrit));
		}
	}
	
	public int hpSpeed
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.HpSpeed, baseHpSpeed));
		}
	}
	
	public int mpSpeed
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.MpSpeed, baseMpSpeed));
		}
	}
	
	public int phyPen
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.PhyPen, basePhyPen));
		}
	}
	
	public int magicPen
	{
		get
		{
			return Mathf.Max(0, _PropertyChange(HeroProperty.MagicPen, baseMagicPen));
		}
	}
	
	/// <summary>
	/// Adds the addDodge chain, scaled down by 100, to the base before the Dodge chain runs: a base
	/// of 20 with an addDodge of 500 gives 20 + 5 = 25.
	/// </summary>
	public int dodge
	{
		get
		{
			int addDodge = baseDodge + _PropertyChange (HeroProperty.addDodge, 0) / RATE_PERCENT_BASE;
			return Mathf.Max(0, _PropertyChange(HeroProperty.Dodge, addDodge));
		}
	}
	
	/// <summary>
	/// Yields only the bonus part: a base of 50 with an addStr of 20 gives 50 * 20 / 100 = 10,
	/// which then goes through the Strength chain. The result is not clamped. intelligenceex and
	/// agilityex follow the same pattern.
	/// </summary>
	public int strengthex
	{
		get
		{
			int addStr = baseStrength * _PropertyChange(HeroProperty.addStr, 0) / RATE_PERCENT_BASE;
			return _PropertyChange(HeroProperty.Strength, addStr);
		}
	}
	
	public int intelligenceex
	{
		get
		{
			int addInt = baseIntelligence * _PropertyChange(HeroProperty.addInt, 0) / RATE_PERCENT_BASE;
			return _PropertyChange(HeroProperty.Intelligence, addInt);
		}
	}
	
	public int agilityex
	{
		get
		{
			int addAgi = baseAgility * _PropertyChange(HeroProperty.addAgi, 0)/ RATE_PERCENT_BASE;
			return _PropertyChange(HeroProperty.Agility, addAgi);
		}
	}

	/// <summary>
	/// Widens to long for the rate multiplication so a large health times a rate near 10000 cannot
	/// overflow int before the division. For example, 1000 with an addMaxHp of 2000 gives 1200
	/// before the MaxHealth chain.
	/// </summary>
	public virtual int maxHealth
	{
		get
		{
			int addMaxHealth = (int)((long)_UnFactorValue(_maxHealth) * (long)(RATE_BASE + _PropertyChange(HeroProperty.addMaxHp, 0)) / RATE_BASE);
			return Mathf.Max(0, _PropertyChange(HeroProperty.MaxHealth, addMaxHealth));
		}
	}
	
	/// <summary>
	/// Computed in int arithmetic: a base of 40 with an addCure of 5000 gives 40 * 15000 / 10000 =
	/// 60 before the Cure chain.
	/// </summary>
	public int cure
	{
		get
		{
			int addCure = baseCure * (RATE_BASE + _PropertyChange(HeroProperty.addCure, 0)) / RATE_BASE;
			return Mathf.Max(0, _PropertyChange(HeroProperty.Cure, addCure));
		}
	}
	
	/// <summary>
	/// A base of 300 with an addSpeed of 1000 gives 330. After the MoveSpeed chain and the clamp,
	/// the result is multiplied by 1.4 while isSuperMove is set.
	/// </summary>
	public float moveSpeed
	{
		get
		{
			long addSpeed = (long)((long)baseMoveSpeed * (long)(RATE_BASE + _PropertyChange(HeroProperty.addSpeed, 0)) / 10000f);
			float tempF = Mathf.Max(0f, _PropertyChange(HeroProperty.MoveSpeed, (float)addSpeed));
			return isSuperMove ? tempF*superMoveCoefficient : tempF;
		}
	}

	public float moveOutSpeed
	{
		get
		{
			long addSpeed = (long)(baseMoveSpeed * (RATE_BASE + _PropertyChange(HeroProperty.addSpeed, 0)) / 10000f);
			return Mathf.Max(0f, _PropertyChange(HeroProperty.MoveSpeed, (float)addSpeed)) * walkOutCoefficient;
		}
	}
	
	public float attackSpeed
	{
		get
		{
			long addSpeed = (long)(baseAttackSpeed * (RATE_BASE + _PropertyChange(HeroProperty.addAttackSpeed, 0)) / 10000f);
			return Mathf.Max(0f, _PropertyChange(HeroProperty.AttackSpeed, (float)addSpeed));
		}
	}
	
	/// <summary>
	/// A speed of 300 maps to a playback scale of 1.0. attackTimeScale maps 100 to 1.0, and
	/// moveOutScale uses 300 like this one.
	/// </summary>
	public float moveTimeScale
	{
		get
		{
			return moveSpeed/300.0f;
		}
	}
	
	public float attackTimeScale
	{
		get
		{
			return attackSpeed/100.0f;
		}
	}

	public float moveOutScale
	{
		get
		{
			return moveOutSpeed/300.0f;
		}
	}

	/// <summary>
	/// The getter unmasks the stored value. The setter calls _SetHealth only for a different value,
	/// so assigning the same health raises no events.
	/// </summary>
	public int health 
	{
		get
		{
			return _UnFactorValue(_health);
		}
		set
		{
			if(_UnFactorValue(_health) != value)
			{
				_SetHealth(value, false);
			}
		}
	}

	public int energy 
	{
		get
		{
			return _UnFactorValue(_energy);
		}
		set
		{
			if(_UnFactorValue(_energy) != value)
			{
				_SetEnergy(value);
			}
		}
	}

	public HeroDynamicData dynamicData
	{
		get
		{
			if(baseData.dynamicData != null)
			{
				return baseData.dynamicData;
			}
			else
			{
				return null;
			}
		}
	}

	public bool isBoss
	{
		get
		{
			return dynamicData.isBoss;
		}
	}
	
	public DotaProxy dotaProxy
	{
		get
		{
			return _dotaProxy;
		}
	}
	
	public Vector3 position
	{
		get
		{
			return matchObject.position;
		}
	}
	
	public ActionAI actionAI
	{
		get
		{
			if(_actionAI == null)
			{
				_actionAI = GetComponent<ActionAI>();
			}
			return _actionAI;
		}
	}

	/// <summary>
	/// Reads the next entry of dotaProxy.randoms, wrapping to 0 at the end, and maps it onto the
	/// range with integer division by 100. An entry of 50 with min 10 and max 30 gives 10 + 50 * 20
	/// / 100 = 20. Each call advances this hero's own cursor, so results depend on the order of
	/// calls.
	/// </summary>
	public int Random(int min, int max)
	{
		int result = 0;
		if(_randomIndex >= dotaProxy.randoms.Length)
		{
			_randomIndex = 0;
		}
		result = dotaProxy.randoms[_randomIndex];
		_randomIndex ++;
		return min + result * (max - min) / RATE_PERCENT_BASE;
	}

	/// <summary>
	/// Always reads the entry at the hero's fixed index without advancing it, so repeated calls
	/// with the same range give the same value.
	/// </summary>
	public int FixRandom(int min, int max)
	{
		return min + dotaProxy.randoms[_fixRandomIndex] * (max - min) / RATE_PERCENT_BASE;
	}

	/// <summary>
	/// Stores a value as (value ^ _factor1) - _factor2, and _UnFactorValue reverses this. With
	/// factors 5 and 3, the value 10 is stored as (10 ^ 5) - 3 = 12 and read back as (12 + 3) ^ 5 =
	/// 10. A stored value is only valid under the factors it was written with.
	/// </summary>
	private int _FactorValue(int value)
	{
		return (value ^ _factor1) - _factor2;
	}
	
	private int _UnFactorValue(int value)
	{
		return (value + _factor2) ^ _factor1;
	}

	/// <summary>
	/// baseData and its dynamicData must already be set here, because _queue reads the id.
	/// Registration in allHeros happens before _Start runs.
	/// </summary>
	protected override void _Awake()
	{
		allHeros.Add(this);
		_dotaProxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		_actions = new List<HeroAction>(GetComponentsInChildren<HeroAction>());
		_superAction = _actions.Find(a => a.isSuperAction);
		// An id of 7 gives a queue of 7, while an id of 4 gives -4.
		_queue = Mathf.Abs((int)baseData.dynamicData.id);
		if(_queue%2 == 0)
		{
			_queue *= -1;
		}
		_isFacingRight = aHero.GetBool("isFacingRight");
		MatchManager.instance.PushFrameData(new FBirth(this, animationColor));
		// The handler records position frames only while the hero is alive.
		matchObject.onPosition += matchObject_onPosition;
	}

	private void _DestroyThisOrderOver()
	{
		MatchBehavior.Destroy(matchObject);
	}

	private void matchObject_onPosition()
	{
		if(_isAlive)
		{
			MatchManager.instance.PushFrameData(new FPosition(this, matchObject.position));
		}
	}
	
	/// <summary>
	/// Draws the factors before masking any stat; all stat writes below depend on them, and health
	/// and energy are assigned only after maxHealth and maxEnergy exist.
	/// </summary>
	protected override void _Start()
	{
		// 重置临时属性
		baseData.ResetBaseData();
		// Random.Range with int arguments excludes the upper bound, so each factor lies in
		// [-tplID, tplID - 1].
		_factor1 = UnityEngine.Random.Range(-baseData.tplID, baseData.tplID);
		_factor2 = UnityEngine.Random.Range(-baseData.tplID, baseData.tplID);
		
		// Each stat sums that field over all equips and adds the base value before masking; an
		// empty equip list leaves just the base value.
		int eValue = 0;
		// 最大生命值
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.maxHealth;
		}
		_maxHealth = _FactorValue(baseData.maxHealth + eValue);
		// 最大能量值
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.maxEnergy;
		}
		_maxEnergy = _FactorValue(baseData.maxEnergy + eValue);
		// 攻击
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.attack;
		}
		_attack = _FactorValue(baseData.attack + eValue);
		// 法攻
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.magic;
		}
		_magic = _FactorValue(baseData.magic + eValue);
		// 防御
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.defense;
		}
		_defense = _FactorValue(baseData.defense + eValue);
		// 法防
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.antiMagic;
		}
		_antiMagic = _FactorValue(baseData.antiMagic + eValue);
		// 物理暴击
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.phyCrit;
		}
		_phyCrit = _FactorValue(baseData.phyCrit + eValue);
		// 法术暴击
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.magicCrit;
		}
		_magicCrit = _FactorValue(baseData.magicCrit + eValue);
		// 生命恢复
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.hpSpeed;
		}
		_hpSpeed = _FactorValue(baseData.hpSpeed + eValue);
		// 能量恢复
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.mpSpeed;
		}
		_mpSpeed = _FactorValue(baseData.mpSpeed + eValue);
		// 穿透
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.phyPen;
		}
		_phyPen = _FactorValue(baseData.phyPen + eValue);
		// 法穿
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.magicPen;
		}
		_magicPen = _FactorValue(baseData.magicPen + eValue);
		// 吸血
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.vampire;
		}
		_vampire = _FactorValue(baseData.vampire + eValue);
		// 治疗
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.cure;
		}
		_cure = _FactorValue(baseData.cure + eValue);
		// 闪避
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.dodge;
		}
		_dodge = _FactorValue(baseData.dodge + eValue);
		// 技能消耗减少
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.energyCostDec;
		}
		_energyCostDec = _FactorValue(baseData.energyCostDec + eValue);
		// 攻击距离
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.attackDistance;
		}
		_attackDistance = _FactorValue(baseData.attackDistance + eValue);
		// 攻击速度
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.attackSpeed;
		}
		_attackSpeed = _FactorValue(baseData.attackSpeed + eValue);
		// 移动速度
		eValue = 0;
		foreach(EquipData ed in baseData.equips)
		{
			eValue += ed.moveSpeed;
		}
		_moveSpeed = _FactorValue(baseData.moveSpeed + eValue);
		// 添加大招等级
		eValue = 0;
		foreach(EquipData ed in  baseData.equips)
		{
			eValue += ed.addSkillLevel;
		}
		_addSkillLevel = eValue;
		
		eValue = 0;
		foreach(EquipData ed in  baseData.equips)
		{
			// Each equipment value is truncated to int before it is summed, so 0.5 and 1.7 add up
			// to 1.
			eValue += (int)ed.silenceDefend;
		}
		_silenceDefend = eValue;
		
		eValue = 0;
		foreach(EquipData ed in  baseData.equips)
		{
			eValue += (int)ed.desTimer;
		}
		_desTimer = eValue;

		eValue = 0;
		foreach(EquipData ed in  baseData.equips)
		{
			eValue += (int)ed.equipHitrate;
		}
		_equipHitrate = eValue;
		//combat copy	
		if(dotaProxy != null && dotaProxy.type == DotaType.TeamCopy && baseData.dynamicData.other != null && !isRealMine && baseData.dynamicData.other.maxHp > 0)
		{
			_maxHealth = _FactorValue(baseData.dynamicData.other.maxHp);
		}

		_superActionDistance = baseData.baseSuperActionDistance;
		
		// Raised after every stat exists but before health and energy are assigned.
		if(dataInited != null)
		{
			dataInited(this);
		}
		
		//assign health
		if(baseData.dynamicData.other != null)
		{
			if(baseData.dynamicData.other.hp > 0)
			{
				health = baseData.dynamicData.other.hp;
			}
			else
			{
				health = maxHealth;
			}
			
			if(baseData.dynamicData.other.mp > 0)
			{
				energy = baseData.dynamicData.other.mp;
			}
			else
			{
				energy = 0;
			}
			
		}
		else
		{
			health = maxHealth;
			energy = 0;
		}

		//assgin energy
		if(baseData.dynamicData.changeProperty != null)
		{
			// A nonzero changeProperty.energy overrides the energy assigned above.
			if(baseData.dynamicData.changeProperty.energy!= 0)
			{
				energy = baseData.dynamicData.changeProperty.energy;
			}
		}
		
		//special data
		if(isRealMine && !isPartner)
		{
			dotaProxy.process.mine.Add(new SpecialDataProcess.SingleProcess(){
				tplID = baseData.tplID,
				star = (byte)(baseData.dynamicData.star),
				grade = (byte)(baseData.dynamicData.grade),
				level = (short)(baseData.dynamicData.level),
				beginHp = health,
				beginMp = (short)(energy)
			});
		}
		else if(!isPartner)
		{
			dotaProxy.process.opp.Add(new SpecialDataProcess.SingleProcess(){
				tplID = baseData.tplID,
				star = (byte)(baseData.dynamicData.star),
				grade = (byte)(baseData.dynamicData.grade),
				level = (short)(baseData.dynamicData.level),
				beginHp = health,
				beginMp = (short)(energy)
			});
		}

		// The fixed index is the last digit of |id|, plus 5 for a negative id, times 10. An id of
		// 47 gives 70, while -23 gives 3 + 5 = 8 and an index of 80.
		int _id = Mathf.Abs((int)dynamicData.id)%10;
		if(dynamicData.id < 0)
		{
			_id += 5;
		}
		_fixRandomIndex = (_id*10)%RATE_PERCENT_BASE;
		_randomIndex = _fixRandomIndex;
		
		// Runs after the team is known, so the hero faces its side's direction.
		TurnFace();
		
		if(spawned != null)
		{
			spawned(this);
		}
		
		ResetScale();

		// These are static events, so they must be removed in _Destroy or destroyed heroes would
		// keep receiving them.
		HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause += HeroAction_afterAnyPause;

		HeroAction.beforeAnySuperAttack += HeroAction_beforeAnySuperAttack;
		HeroAction.afterAnySuperAttack += HeroAction_afterAnySuperAttack;
	}
	
	/// <summary>
	/// When this hero begins its own super attack, it leaves any paused and dimmed state at once.
	/// </summary>
	private void HeroAction_beforeAnySuperAttack(Hero attacker, List<Hero> targets, HeroAction action)
	{
		if(attacker == this && action.isSuperAction)
		{
			_StopBePaused();
		}
	}
	
	private void HeroAction_afterAnySuperAttack(Hero attacker, List<Hero> targets, HeroAction action)
	{
		// A QTE may start only outside replays, tutorials and a running QTE, or always in the
		// simulator. It also needs this hero's own super action on its current side and at least
		// one enemy that is alive or still being buried.
		if ((!dotaProxy.isReplay && !MatchManager.instance.match.isOnQte && dotaProxy.type != DotaType.Toturial) || GameConfig.ISSIMULATOR)
		{
			if(attacker == this && action.isSuperAction && attacker.isMine)
			{
				List<Hero> targetList = allHeros.FindAll(h => !h.isRealMine && (h.state != HeroState.Death || h.isFuneraling));
				if (_CanDoQte() && targetList.Count > 0)
				{
					MatchManager.instance.match.isOnQte = true;
					MatchManager.instance.match.PushQteAction(this, targetList, DotaQteCameraControl.instance.randomIndex, dotaProxy.qteId); 
				}
			}
		}
	}

	/// <summary>
	/// Refuses in PVP and GuildDota, and outside the simulator also refuses low-level players in
	/// the first order. Otherwise it rolls 1 to 99 and succeeds when the roll is at most the summed
	/// server-day, dota and type probabilities and QTE uses remain. With a sum of 30, a roll of 25
	/// passes and 31 fails.
	/// </summary>
	private bool _CanDoQte()
	{
		if (_dotaProxy.type == DotaType.PVP || _dotaProxy.type == DotaType.GuildDota)
		{
			return false;
		}
		if (!GameConfig.ISSIMULATOR && PlayerManager.me.playerLevel <= PlayerManager.instance.showPvPLevel && _dotaProxy.order <= 1)
		{
			return false;
		}
		int rand = UnityEngine.Random.Range(1, 100);
		QteTplItem tplItem = QTEManager.Instance.GetQteTplItem(dotaProxy.qteId);
		if (tplItem == null)
		{
			Log.Debug("---------- Qte id no found !!! " + dotaProxy.qteId);
			return false;
		}
		LostQteProxy lostProxy = Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy;
		int serverDayNum = GameConfig.ISSIMULATOR ? 0 : QTEManager.Instance.GetServerDayQteProbablity();
		int qteNum = serverDayNum + QTEManager.Instance.GetQteProbability(tplItem, dotaProxy.data.id) + QTEManager.Instance.GetQteProbability(tplItem, dotaProxy.type);
		if (rand <= qteNum && dotaProxy.canDoQteTimes > 0)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Pausing freezes every hero and hides the components. Resuming clears isOnQte and restores
	/// the run scale for running heroes or the attack scale for the rest, while petrified heroes
	/// stay as they are.
	/// </summary>
	public static void PauseAllHero(bool isPause)
	{
		MatchManager.instance.match.isQtePause = isPause;
		if( isPause )
		{
			ItemRewardDroper.QteRemoveAll();
			Facade.Instance.SendNotification("DOTA_HIDE_NO_NEED_COMPONENT", true );
		}
		else
		{
			MatchManager.instance.match.isOnQte = false;
			Facade.Instance.SendNotification("DOTA_SHOW_NO_NEED_COMPONENT", true );
		}
		foreach(Hero h in allHeros)
		{	
			if(isPause)
			{
				Log.Debug("----- pause hero : " + h.gameObject.name + " state " + h._animationTimeScale);
				h.SetAnimationTimeScale(0);
			}
			else if(h.state == HeroState.Run)
			{
				h.SetAnimationTimeScale(h.moveTimeScale);
			}
			else if(!h.ExistStateEffect(typeof(InPetrifaction)))
			{
				h.SetAnimationTimeScale(h.attackTimeScale);
			}
		}
	}

	/// <summary>
	/// Bookkeeping shared by the pause handlers: whether this hero was frozen by a pause, whether
	/// it kept full color as a target, and the color to restore.
	/// </summary>
	private bool _isBePaused = false;
	private bool _isHighlighted = false;
	private Color _colorBeforePause = Color.white;
	
	/// <summary>
	/// Acts only if a pause froze this hero. It restores the saved color and the time scale for the
	/// current state, and leaves a petrified hero's scale untouched.
	/// </summary>
	private void _StopBePaused()
	{
		if(_isBePaused)
		{
			_isBePaused = false;
			_isHighlighted = false;
			
			SetAnimationColor(_colorBeforePause);
			
			if(_state == HeroState.Run)
			{
				SetAnimationTimeScale(moveTimeScale);
			}
			else if(!ExistStateEffect(typeof(InPetrifaction)))
			{
				SetAnimationTimeScale(attackTimeScale);
			}
		}
	}
	
	/// <summary>
	/// A dead hero gets its color back right away. Others resume only once no HeroAction is still
	/// pausing, so nested pauses end at the last one.
	/// </summary>
	private void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
	{
		if(state == HeroState.Death)
		{
			SetAnimationColor(_colorBeforePause);
		}

		if(HeroAction.isAnyPausing)
		{
			return;
		}
		
		_StopBePaused();
	}
	
	/// <summary>
	/// A dead hero is only dimmed. A living hero is skipped when its own action is pausing, or when
	/// its running super action is on the attacker's team. Otherwise it is frozen once and dimmed
	/// to a quarter brightness, so white becomes (0.25, 0.25, 0.25) with alpha unchanged. Targets
	/// of a highlighting action get their saved color back.
	/// </summary>
	private void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
	{
		if(state == HeroState.Death)
		{
			_colorBeforePause = animationColor;
			if(!_isHighlighted)
			{
				Color c = animationColor;
				c.r *= 0.25f;
				c.g *= 0.25f;
				c.b *= 0.25f;
				SetAnimationColor(c);
			}
			return;
		}
		
		if(mAction != null && mAction.isPausing)
		{
			return;
		}
		
		if(mAction != null && mAction.isSuperAction && realTeamID == attacker.realTeamID)
		{
			return;
		}
		
		if(!_isBePaused)
		{
			_isBePaused = true;
			SetAnimationTimeScale(0);
			
			_colorBeforePause = animationColor;
			if(!_isHighlighted)
			{
				Color c = animationColor;
				c.r *= 0.25f;
				c.g *= 0.25f;
				c.b *= 0.25f;
				SetAnimationColor(c);
			}
		}
		
		if(!_isHighlighted && action.hightlightTarget && targets.Contains(this))
		{
            _isHighlighted = true;
			SetAnimationColor(_colorBeforePause);
		}
	}
	
	/// <summary>
	/// Undoes every subscription made in _Awake and _Start, leaves the registry and drops the data
	/// and proxy references.
	/// </summary>
	protected override void _Destroy()
	{
		matchObject.onPosition -= matchObject_onPosition;
		
		HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
		
		HeroAction.beforeAnySuperAttack -= HeroAction_beforeAnySuperAttack;
		HeroAction.afterAnySuperAttack -= HeroAction_afterAnySuperAttack;
		
		allHeros.Remove(this);
		baseData = null;
		_dotaProxy = null;
	}

	//health
	public void SetHealth(int h, bool force)
	{
		_SetHealth(h, force);
	}
	
	/// <summary>
	/// A dead hero is ignored unless force is set. The method works on the delta from the current
	/// health, clamps the result to 0..maxHealth and stores it masked. A ready OnEmberEffect
	/// intercepts a lethal change: the delta becomes 0, allMiss is set and its die actions run.
	/// healthChange fires only on a nonzero delta, _Die runs at 0, and a TeamCopy boss sends
	/// FIGHT_DROP on each call that gets this far.
	/// </summary>
	protected virtual void _SetHealth(int h, bool force)
	{
		if(state == HeroState.Death && !force)
		{
			return;
		}
		
		int deltaHealth = h - health;
		
		OnEmberEffect v=this.GetComponent<OnEmberEffect>();
		if(v != null && h <= 0 && v.canDoEffect) {
			allMiss = true;
			deltaHealth = 0;
			StartCoroutine(_emberAction());
		}
		
		int tempInt = Mathf.Clamp(health + deltaHealth , 0, maxHealth);
		_health = _FactorValue(tempInt);
		
		if(deltaHealth != 0 && healthChange != null)
		{
			healthChange();
		}
		
		if(health <= 0)
		{
			_Die();
		}
		
		if(dotaProxy.type == DotaType.TeamCopy && isBoss)
		{
			Facade.Instance.SendNotification("FIGHT_DROP", this);
		}
	}
	
	/// <summary>
	/// Runs each OnEmberEffect's OnDieAction in component order, waiting for each one to finish.
	/// </summary>
	private IEnumerator _emberAction()
	{
		List<OnEmberEffect> ees = new List<OnEmberEffect>(GetComponents<OnEmberEffect>());
		foreach (OnEmberEffect oee in ees)
		{
			yield return StartCoroutine(oee.OnDieAction());
		}
	}
	
	/// <summary>
	/// Passes the incoming change through each DefendEffect in component order, each receiving the
	/// previous result; with no effects the value is returned unchanged.
	/// </summary>
	public int Armor(int deltaH, Hero attacker, bool isMagic)
	{
		List<DefendEffect> des = new List<DefendEffect>(GetComponents<DefendEffect>());
		foreach(DefendEffect de in des)
		{
			deltaH = de.Change(deltaH, attacker, isMagic);
		}

		// 护盾
		return deltaH;
	}
	
	/// <summary>
	/// Shows float text only for a positive gain; zero and negative values show nothing.
	/// </summary>
	public void ShowAddHealth(int deltaH)
	{
		if(deltaH > 0)
		{
			MatchManager.instance.PushFrameData(new FFloatText(this, FloatTextType.Add, deltaH));
		}
	}
	
	public void ShowAddEnergy(int deltaE)
	{
		if(deltaE >0)
		{
			MatchManager.instance.PushFrameData(new FFloatText(this, FloatTextType.Energy, deltaE));
		}
	}

	public void PlayHurtFX()
	{
		if(!string.IsNullOrEmpty(hurtSFX))
		{
			MatchManager.instance.PushFrameData(new FSFX(baseData.tplID, hurtSFX));
		}
		AddHeroFX(hurtFX, EffectPos.HurtPointB);
	}
	/// <summary>
	/// Raises energyChange without changing the stored energy, unless the hero is dead.
	/// </summary>
	public void SetEnergy()
	{
		if(state == HeroState.Death)
			return ;
		if(energyChange != null)
		{
			energyChange();	
		}
	}
	//energy
	protected virtual void _SetEnergy(int e)
	{
		if(state == HeroState.Death)
			return ;
		int deltaEnergy = e - energy;
		
		int tempInt = Mathf.Clamp(energy + deltaEnergy, 0, maxEnergy);
		_energy = _FactorValue(tempInt);
		
		if(deltaEnergy != 0 && energyChange != null)
		{
			energyChange();	
		}
	}

	/// <summary>
	/// Immediate death without a funeral: sets Death, fires leave, plays the death FX and SFX,
	/// fires die and pushes FDie(true). anyDie is not raised.
	/// </summary>
	public void SummonDie()
	{
		if(state == HeroState.Death)
		{
			return;
		}else{
			state = HeroState.Death;
			
			if(leave != null)
			{
				leave();
			}
			
			AddHeroFX(deathFX, deathFXPos);
			
			if(!string.IsNullOrEmpty(deathSFX))
			{
				MatchManager.instance.PushFrameData(new FSFX(baseData.tplID, deathSFX));
			}
			if(die != null)
			{
				die();
			}
			MatchManager.instance.PushFrameData(new FDie(this, true));
		}
	}
	
	/// <summary>
	/// Both paths fire leave first. A hero that is not summoned goes through the _Funeral
	/// coroutine, while a summoned one dies at once like SummonDie.
	/// </summary>
	protected virtual void _Die()
	{
		if(state == HeroState.Death)
		{
			return;
		}
		
		state = HeroState.Death;
		
		if(leave != null)
		{
			leave();
		}

		if(GetComponent<Summoned>() == null)
		{
			StartCoroutine(_Funeral());
		}
		else
		{
			AddHeroFX(deathFX, deathFXPos);
			if(!string.IsNullOrEmpty(deathSFX))
			{
				MatchManager.instance.PushFrameData(new FSFX(baseData.tplID, deathSFX));
			}
			if(die != null)
			{
				die();
			}
			MatchManager.instance.PushFrameData(new FDie(this, true));
		}
	}
	
	/// <summary>
	/// Pre-die effects run in order first. If there is no OnDieResurrect or it declines, die and
	/// anyDie fire and FDie(false) is pushed. The death FX play either way, the death animation is
	/// awaited, and OnDieEffects run unless the order is over. A hero still dead at the end is
	/// buried; one whose state changed fires revive.
	/// </summary>
	private IEnumerator _Funeral()
	{
		_isFuneraling = true;
		
		List<OnPreDieEffect> pdes = new List<OnPreDieEffect>(GetComponents<OnPreDieEffect>());
		foreach(OnPreDieEffect pde in pdes)
		{
			yield return StartCoroutine(pde.OnPreDieAction());
		}
		
		OnDieResurrect effect = GetComponent<OnDieResurrect>();
		
		if(effect == null || !effect.AdjustResurrect())
		{
			if(die != null)
			{
				die();
			}
			if (anyDie != null)
			{
				anyDie();
			}
			MatchManager.instance.PushFrameData(new FDie(this, false));
		}
		
		AddHeroFX(deathFX, deathFXPos);
		if(!string.IsNullOrEmpty(deathSFX))
		{
			MatchManager.instance.PushFrameData(new FSFX(baseData.tplID, deathSFX));
		}

		yield return WaitForSuperAction.Do(this, SetAnimation(HeroAnimation.Death, false));
		if(!dotaProxy.isCurrentOrderOver)
		{
			List<OnDieEffect> odes = new List<OnDieEffect>(GetComponents<OnDieEffect>());
			foreach(OnDieEffect ode in odes)
			{
				yield return StartCoroutine(ode.OnDieAction());
			}
		}
		
		if(state == HeroState.Death)
		{
			MatchManager.instance.PushFrameData(new FBurial(this));
		}
		else if(revive != null)
		{
			revive();
		}
		_isFuneraling = false;
	}
	
	public event HeroDataEventHandler spawned;

	public event HeroDataEventHandler dataInited;
	
	public event HeroEventHandler healthChange;
	
	public event HeroEventHandler energyChange;
	
	/// <summary>
	/// Static event raised for any hero whose funeral ends without resurrection.
	/// </summary>
	public static event HeroEventHandler anyDie;
	
	public event HeroEventHandler leave;
	
	public event HeroEventHandler die;
	
	public event HeroEventHandler revive;
	
	/// <summary>
	/// Death is final here: once dead, every request returns Death. Otherwise each StateEffect
	/// rewrites the request in component order.
	/// </summary>
	protected HeroState GetChangedState(HeroState s)
	{
		if(_state == HeroState.Death)
		{
			return HeroState.Death;
		}
		
		HeroState result = s;
		List<StateEffect> ses = new List<StateEffect>(GetComponents<StateEffect>());
		foreach(StateEffect se in ses)
		{
			result = se.Change(result);
		}
		return result;
	}
	
	/// <summary>
	/// Once Win is set, it logs a warning and ignores further changes. Run loops Run at the move
	/// scale, Stop and NormalAction loop Attack at the attack scale, and Stop freezes instead while
	/// petrified. Skill only sets the attack scale, and Death resets the scale to 1. Run and Attack
	/// restart only if not already playing.
	/// </summary>
	protected virtual void _SetState(HeroState s)
	{
		if(_state == HeroState.Win)
		{
			Log.Warning("已经获胜，确尝试更改英雄属性为：" + s);
			return;
		}
		
		_state = s;
		if(_state == HeroState.Run)
		{
			if(heroAnimation != HeroAnimation.Run)
			{
				SetAnimation(HeroAnimation.Run, true);
				SetAnimationTimeScale(moveTimeScale);
			}
		}
		else if(_state == HeroState.Stop)
		{
			if(ExistStateEffect(typeof(InPetrifaction)))
			{
				SetAnimationTimeScale(0);
			}
			else if(heroAnimation != HeroAnimation.Attack)
			{
				SetAnimation(HeroAnimation.Attack, true);
				SetAnimationTimeScale(attackTimeScale);
			}
		}
		else if(_state == HeroState.NormalAction)
		{
			if(heroAnimation != HeroAnimation.Attack)
			{
				SetAnimation(HeroAnimation.Attack, true);
				SetAnimationTimeScale(attackTimeScale);
			}
		}
		else if(_state == HeroState.Skill)
		{
			SetAnimationTimeScale(attackTimeScale);
		}
		else if(_state == HeroState.Win)
		{
			SetAnimation(HeroAnimation.Win, true);
		}
		else if(_state == HeroState.Death)
		{
			SetAnimationTimeScale(1.0f);
		}
	}
	
	//方向
	public void TurnFace(bool forced = false)
	{
		if(forced || (!isMine && isFacingRight) || (isMine && !isFacingRight))
		{
			_isFacingRight = !_isFacingRight;
			
			MatchManager.instance.PushFrameData(new FTurnFace(this));
		}
	}

	/// <summary>
	/// Counts registered heroes whose GameObject name matches exactly.
	/// </summary>
	public static int NumberOf(string n)
	{
		return allHeros.FindAll(p=>p.gameObject.name == n).Count;
	}
	
	public T AddEffect<T>() where T: MatchBehavior
	{
		return matchObject.AddComponent<T>();
	}

	public void ResetScale()
	{
		if(isBoss)
		{
			MatchManager.instance.PushFrameData(new FScale(this, mBossScale));
		}
	}
	
	/// <summary>
	/// Returns -1 and pushes nothing when there is no prefab. Otherwise it takes the current fxID
	/// and pushes FFXBirth positioned relative to the given hero, which defaults to this one.
	/// </summary>
	public int AddHeroFX(GameObject prefab, EffectPos pos, Hero hero = null, bool isDestroyWhenOrderOver = true, bool activeWithAnimation = false)
	{
		if(prefab == null)
		{
			return -1;
		}
		int resultId = MatchManager.instance.fxID;

		MatchManager.instance.PushFrameData(new FFXBirth(resultId, this, prefab, pos, hero??this, isDestroyWhenOrderOver, activeWithAnimation));
		return resultId;
	}
	
	public int AddHeroFX(string prefab, EffectPos pos, Hero hero = null, bool isDestroyWhenOrderOver = true, bool activeWithAnimation = false)
	{
		if(string.IsNullOrEmpty(prefab))
		{
			return -1;
		}
		int resultId = MatchManager.instance.fxID;

		MatchManager.instance.PushFrameData(new FFXBirth(resultId, this, prefab, pos, hero??this, isDestroyWhenOrderOver, activeWithAnimation));
		return resultId;
	}
	
	/// <summary>
	/// Pushes the frame and caches the value so animationHSV reflects it.
	/// </summary>
	public void SetAnimationHSV(Vector3 hsv)
	{
		MatchManager.instance.PushFrameData(new FAnimationHSV(this, hsv));
		_animationHSV = hsv;
	}

	/// <summary>
	/// Picks the HSV of the first live petrification or freeze with a nonzero HSV, in component
	/// order, and falls back to zero; other effect types are passed over.
	/// </summary>
	public void ResetAnimationHSV()
	{
		Vector3 color = Vector3.zero;
		
		List<HeroEffect> ess = new List<HeroEffect>(GetComponents<HeroEffect>());
		foreach(HeroEffect es in ess)
		{
			InPetrifaction petrifaction = es as InPetrifaction;
			if(petrifaction != null)
			{
				if(petrifaction.isAliving && petrifaction.HSV != Vector3.zero)
				{
					color = petrifaction.HSV;
					break;
				}
				continue;
			}
			
			Frozen frozen = es as Frozen;
			if(frozen != null)
			{
				if(frozen.isAliving && frozen.HSV != Vector3.zero)
				{
					color = frozen.HSV;
					break;
				}
				continue;
			}
		}

		SetAnimationHSV(color);
	}
	
	public void SetAnimationColor(Color color)
	{
		MatchManager.instance.PushFrameData(new FAnimationColor(this, color));
		_animationColor = color;
	}
	
	/// <summary>
	/// Picks the color of the first live OnFire or Senescence effect that is not white, in
	/// component order, and falls back to white.
	/// </summary>
	public void ResetAnimationColor()
	{
		Color color = Color.white;
		
		List<HeroEffect> ess = new List<HeroEffect>(GetComponents<HeroEffect>());
		foreach(HeroEffect es in ess)
		{
			OnFire onFire = es as OnFire;
			if(onFire != null)
			{
				if(onFire.isAliving && onFire.color != Color.white)
				{
					color = onFire.color;
					break;
				}
				continue;
			}
			
			Senescence senescence = es as Senescence;
			if(senescence != null)
			{
				if(senescence.isAliving && senescence.color != Color.white)
				{
					color = senescence.color;
					break;
				}
				continue;
			}
		}
		
		SetAnimationColor(color);
	}

	public void SetAnimationActive(bool isActive)
	{
		MatchManager.instance.PushFrameData(new FAnimationActive(this, isActive));
	}

	public void SetAnimationTimeScale(float timeScale)
	{
		MatchManager.instance.PushFrameData(new FAnimationTimeScale(this, timeScale));
		_animationTimeScale = timeScale;
	}

	public void SetAnimationSkeleton(string asset, Hero actor)
	{
		MatchManager.instance.PushFrameData(new FAnimationSkeleton(this, asset, actor));
	}

	/// <summary>
	/// Uses the first living Polymorphed component's animation and actor; with none, it pushes a
	/// null asset and actor.
	/// </summary>
	public void ResetAnimationSkeleton()
	{
		Polymorphed p = null;
		List<Polymorphed> polys = new List<Polymorphed>(GetComponents<Polymorphed>());
		for(int i=0;i<polys.Count; i++)
		{
			if(!polys[i].isAliving)
			{
				continue;
			}
			p = polys[i];
			break;
		}
		
		if(p != null)
		{
			MatchManager.instance.PushFrameData(new FAnimationSkeleton(this, p.polymorphedAnimation, p.actor));
		}
		else
		{
			MatchManager.instance.PushFrameData(new FAnimationSkeleton(this, null, null));
		}
	}

	/// <summary>
	/// Uses the attack scale unless a live Frozen or InPetrifaction effect is attached, in which
	/// case the scale is 0.
	/// </summary>
	public void ResetAnimationTimeScale()
	{
		float timeScale = attackTimeScale;

		List<HeroEffect> ess = new List<HeroEffect>(GetComponents<HeroEffect>());
		foreach(HeroEffect es in ess)
		{
			Frozen frozen = es as Frozen;
			if(frozen != null)
			{
				if(frozen.isAliving)
				{
					timeScale = 0;
					break;
				}
				continue;
			}
			InPetrifaction petrifaction = es as InPetrifaction;
			if(petrifaction != null)
			{
				if(petrifaction.isAliving)
				{
					timeScale = 0;
					break;
				}
				continue;
			}
		}

		SetAnimationTimeScale(timeScale);
	}
	
	/// <summary>
	/// Takes the duration from durations by the enum's integer value, or 0 when out of range. A
	/// looping animation keeps no countdown, while a non-looping one counts its duration down. The
	/// duration is returned so callers such as _Funeral can wait on it.
	/// </summary>
	public float SetAnimation(HeroAnimation heroAnimation, bool loop)
	{
		MatchManager.instance.PushFrameData(new FAnimation(this, heroAnimation, loop));
		_heroAnimation = heroAnimation;
		
		int heroAnimationInt = (int)heroAnimation;
		float duration = heroAnimationInt < durations.Length ? durations[heroAnimationInt] : 0;
		
		_isAnimationLoop = loop;
		if(loop)
		{
			_delay = 0;
		}
		else
		{
			_delay = duration;
		}
		
		return duration;
	}
	

	/// <summary>
	/// A duration of 1.2 at a time scale of 0.5 lasts 2.4 of accumulated deltaTime, and a scale of
	/// 0 holds it. When the countdown ends, heroAnimation becomes Null, so _SetState restarts the
	/// Run or Attack animation on the next change.
	/// </summary>
	protected override void _OnUpdate()
	{
		if(!_isAnimationLoop)
		{
			if(_delay > 0)
			{
				_delay -= MatchManager.instance.deltaTime * animationTimeScale;
			}
			else
			{
				_heroAnimation = HeroAnimation.Null;
				_isAnimationLoop = true;
				_delay = 0;
			}
		}
	}

	/// <summary>
	/// Exposes the GameObject's name, which NumberOf also matches on.
	/// </summary>
	public string name
	{
		get
		{
			return gameObject.name;
		}
	}
}
