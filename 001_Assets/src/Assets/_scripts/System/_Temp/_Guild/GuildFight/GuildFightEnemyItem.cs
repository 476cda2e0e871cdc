/*
 * Drives one enemy card in the guild fight list by turning an EnemyPlayerInfo into a snapshot of
 * slider values and labels and painting that onto a card. The (type, info) overload of
 * EnemyItemInfo chooses between animating a swap and painting straight away; the data overload
 * builds the snapshot, and the snapshot overload writes it to the target item. A swap clones this
 * card once into dumy and paints the clone with the new player. It then tweens both cards through
 * the timing fields and repaints this card at the end. isPlaying keeps swaps from overlapping, and
 * OnDisable restores the layout if a swap is cut short.
 */
using System.Collections;
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class GuildFightEnemyItem : MonoBehaviour {
  /// <summary>
  /// Sibling clone of this card, created by the first PlayAnimation and reused for every later
  /// swap; between swaps it is hidden and parked at y -204.
  /// </summary>
  public GuildFightEnemyItem dumy { get { return _dumy; } private set { _dumy = value; } }
  private GuildFightEnemyItem _dumy = null;


  /// <summary>
  /// Cached lookup of the layout component on the same GameObject; most UI accessors below read
  /// through it.
  /// </summary>
  private Layout_GuildFightEnemyItem _layout {
    get {
      if (_mLayout == null) {
        _mLayout = GetComponent<Layout_GuildFightEnemyItem>();
      } // if
      return _mLayout;
    } // get
  } // _layout
  private Layout_GuildFightEnemyItem _mLayout = null;

  /// <summary>
  /// These progress players are paired with healthFlag, resSlider and powerSlider in
  /// _DoPlayChangedAnimation.
  /// </summary>
  private ProgressAnimationPlayer _hSlider { get { return _mLayout.hSlider; } }
  private ProgressAnimationPlayer _pSlider { get { return _mLayout.pSlider; } }
  private ProgressAnimationPlayer _rSlider { get { return _mLayout.rSlider; } }

  #region public API

  // Layout Item
  public UISlider healthFlag {
    get { return _layout.healthFlag; }
  } // healthFlag

  public UILabel playerName {
    get { return _layout.playerName; }
  } // playerName

  public UILabel level {
    get { return _layout.level; }
  } // level

  public UILabel labelPower {
    get { return _layout.labelPower; }
  } // labelPower

  public UISlider powerSlider {
    get { return _layout.powerSlider; }
  } // powerSlider

  public GameObject goPanel {
    get { return _layout.goPanel; }
  } // goPanel

  public UIButton offeniveBtn {
    get { return _layout.offeniveBtn; }
  } // offeniveBtn

  public UILabel labelHealth {
    get { return _layout.labelHealth; }
  } // labelHealth

  public UISlider resSlider {
    get { return _layout.resSlider; }
  } // resSlider

  public UILabel labelRes {
    get { return _layout.labelRes; }
  } // labelRes

  public UISprite bg {
    get { return _layout.bg; }
  } // bg

  public UISprite spriteBuff {
    get { return _layout.spriteBuff; }
  } // spriteBuff

  public UILabel labelBuff {
    get { return _layout.labelBuff; }
  } // labelBuff

  public UISprite spriteIcon {
    get { return _layout.spriteIcon; }
  } // spriteIcon

  /// <summary>
  /// Looked up by the child name "border" on first use if Awake has not filled it yet.
  /// </summary>
  public UISprite imgFrame {
    get {
      if (null == _imgFrame) {
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "border", true);
      } // if
      return _imgFrame;
    } // get
  } // imgFrame
  public UISprite _imgFrame;

  public UILabel labelRecovering {
    get { return _layout.labelRecovering; }
  } // labelRecovering

  public UISlider healthTotalSlider {
    get {
      if (null == _healthTotalSlider) {
        _healthTotalSlider = UIUtil.GetChildByName<UISlider>(gameObject, "healthTotalSlider", true);
      } // if
      return _healthTotalSlider;
    } // get
  } // healthTotalSlider
  UISlider _healthTotalSlider;

  // Data Item
  public bool isInteractive {
    // Set by the snapshot overload of EnemyItemInfo; when false, tapping the card does nothing and
    // an idle enemy's attack button stays hidden.
    get { return _isInteractive; }
    private set { _isInteractive = value; }
  } // isInteractive
  private bool _isInteractive = true;

  public GuildManager.GuildFightPromtingEnemySnapshot snapshot {
    // Last snapshot this card built or painted; OnClickFight hands a Clone() of it to GuildProxy,
    // and PlayChangedAnimation compares against it.
    get { return _snapshot; }
    private set { _snapshot = value; }
  } // snapshot
  private GuildManager.GuildFightPromtingEnemySnapshot _snapshot;

  public Animation bloodAnimation {
    get { return _layout.bloodAnimation; }
  } // bloodAnimation

  public GameObject content {
    get { return _layout.content; }
  } // content

  public GameObject bgWhenUnable {
    get { return _layout.bgWhenUnable; }
  } // bgWhenUnable

  public Animation fightAnimation {
    get { return _layout.fightAnimation; }
  } // fightAnimation

  public GameObject goRejoin {
    get { return _layout.goRejoin; }
  } // goRejoin
  #endregion public API

  #region private
  // Animation
  float _posDumyUpBeforeTouchFrom = -204f;
  /// <summary>
  /// Local y positions and durations in seconds for the swap animation, chained so that each From
  /// equals the previous To: the clone moves -201.27, 200, 60, 160, 130 and settles at 134.1, while
  /// this card leaves from 134.1 to 513.
  /// </summary>
  float _posDumyUpBeforeTouchTo = -201.27f;
  float _durDumyUpBeforeTouch = 0.08f;

  float _posDumyUpFrom = -201.27f;
  float _posDumyUpTo = 200f;
  float _durDumyUp = 0.02f;

  float _posDumyDownFrom = 200;
  float _posDumyDownTo = 60f;
  float _durDumyDown = 0.08f;

  float _posDumyBackFrom = 60f;
  float _posDumyBackTo = 160f;
  float _durDumyBack = 0.13f;

  float _posDumyDown1From = 160f;
  float _posDumyDown1To = 130f;
  float _durDumyDown1 = 0.13f;

  float _posDumyBack1From = 130f;
  float _posDumyBack1To = 134.1f;
  float _durDumyBack1 = 0.3f;

  float _posSelfUpFrom = 134.1f;
  float _posSelfUpTo = 513f;
  float _durSelfUp = 0.08f;


  public bool isPlaying {
    // True from the start of PlayAnimation until _AfterAnimation ends or OnDisable resets it;
    // while true, a newly arrived player is only stored and is picked up by the final repaint.
    get { return _isPlaying; }
    private set { _isPlaying = value; }
  } // isPlaying
  private bool _isPlaying = false;

  string _enemyGuildName;

  void Awake() {
    _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "border", true);
  } // Awake

  void Start() {
    // Listeners are added here and removed in OnDestroy, so each card subscribes once for its
    // lifetime.
    Pool.GetComponent<UIEventListener>(offeniveBtn).onClick += OnClickFight;
    Pool.GetComponent<UIEventListener>(goPanel).onClick += _OnClickSelf;
  } // Start

  protected void OnDestroy() {
    Pool.GetComponent<UIEventListener>(offeniveBtn).onClick -= OnClickFight;
    Pool.GetComponent<UIEventListener>(goPanel).onClick -= _OnClickSelf;

    parent = null;
  } // OnDestroy

  private GuildFightPanel _parent;
  public GuildFightPanel parent { get { return _parent; } set { _parent = value; } }

  void _OnClickSelf(GameObject go) {
    // Opens the enemy member info panel for the current player; taps on non-interactive cards and
    // on empty slots (no info or playerId 0) are ignored.
    if (isInteractive == false) {
      return;
    }

    if (_enemyPlayerInfo == null || _enemyPlayerInfo.playerId == 0) {
      return;
    } // if 

    Audio.PlayClickOk();

    GameObject panel = Pool.GetUI("GUI_GuildEnemyMemberInfo");
    GuildEnemyMemberInfoPanel layout = panel.GetComponent<GuildEnemyMemberInfoPanel>();
    layout.UpdateContent(_enemyPlayerInfo, _enemyGuildName);
  } // _OnClickSelf

  // Fight Button on item
  public void OnClickFight(GameObject go) {
    Audio.PlayClickOk();
    Log.Debug("atkTimes: " + GuildManager.instance.oneselfData.atkTimes);
    // With no attacks left, only a hint is shown and nothing is sent.
    if (GuildManager.instance.oneselfData.atkTimes <= 0) {
      Log.Debug("atkTimes: " + GuildManager.instance.oneselfData.atkTimes);
      Hint.Show(OTManager.Get("guild_fight_times_out"));
      return;
    }

    // canFight 1 and 0 each block the attack with their own hint; any other value goes on to the
    // attack.
    if (_enemyPlayerInfo.canFight == 1) {
      Hint.Show(OTManager.Get("guild_fight_opp_in_protecting"));
      return;
    }
    else if (_enemyPlayerInfo.canFight == 0) {
      Hint.Show(OTManager.Get("guild_fight_opp_in_fight"));
      return;
    } // if

    // Buff effects on the parent panel are switched off before attacking; _OnForamtionCancel
    // switches them back on.
    if (parent != null) {
      parent.DeActivateBuffEffects();
    }

    GuildProxy guildProxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
    // The enemy's names and a Clone() of the current snapshot are stored on GuildProxy before
    // GuildFightOffenive is called with this card's playerId.
    GuildProxy.fightingEnemyName = _enemyPlayerInfo.nickname;
    GuildProxy.enemyGuildName = _enemyPlayerInfo.guildName;
    guildProxy.fightingGuildFightPromtingEnemySnapshot = this.snapshot.Clone();
    guildProxy.GuildFightOffenive(playerId, _enemyPlayerInfo.icon, _enemyPlayerInfo);
  } // OnClickFight

  private void _OnForamtionCancel() {
    // Reverses OnClickFight's side effects by restoring the parent's buff effects and clearing the
    // fighting enemy name.
    if (parent != null) {
      parent.ActivateBuffEffects();
    }
    GuildProxy.fightingEnemyName = null;
    // do something when close formation
    Log.Debug("do something when close formation");
  } // _OnForamtionCancel

  public void SetEnemyName(string enemyGuildName = "") {
    // This guild name is passed to the member info panel opened by _OnClickSelf.
    _enemyGuildName = enemyGuildName;
  } // SetEnemyName

  public GuildManager.GuildFightPromotingType promotingType {
    get { return _promotingType; }
    private set { _promotingType = value; }
  } // promotingType
  private GuildManager.GuildFightPromotingType _promotingType;

  /// <summary>
  /// Copied from the snapshot when painted and passed to GuildFightOffenive.
  /// </summary>
  private long playerId;
  private EnemyPlayerInfo _enemyPlayerInfo = null;

  /* Update enemy info with animation 
  	 * 
  	 */
  public void EnemyItemInfo(GuildManager.GuildFightPromotingType type, EnemyPlayerInfo info) {
    // The promoting type is kept because the data overload uses it to pick the max power and
    // health that the bars are scaled against.
    this.promotingType = type;
    SetEnemyName(info.guildName);

    // A swap is animated only when a different, non-zero player replaces a known one on a visible
    // card. For example, player 12 replacing player 7 animates, while a first fill, the same
    // player again, or playerId 0 is painted at once by the else branch.
    if (_enemyPlayerInfo != null && _enemyPlayerInfo.playerId != info.playerId
      && this.gameObject.activeInHierarchy == true
      && info.playerId != 0) {
      _enemyPlayerInfo = info;
      // If a swap is already running, the new info is only stored; _AfterAnimation repaints with
      // whatever _enemyPlayerInfo holds when it finishes.
      if (isPlaying == true) {
        return;
      }

      fightAnimation.gameObject.SetActive(true);
      offeniveBtn.gameObject.SetActive(false);

      StartCoroutine("PlayAnimation");
    }
    else {
      _enemyPlayerInfo = info;
      // The attack button is hidden first; the snapshot overload turns it back on only for an idle
      // enemy on an interactive card.
      offeniveBtn.gameObject.SetActive(false);
      this.EnemyItemInfo(this, _enemyPlayerInfo);
    }
  } // EnemyItemInfo

  public void EnemyItemInfo(GuildFightEnemyItem item,
    GuildManager.GuildFightPromtingEnemySnapshot snapshot,
    bool ifInteractive = true) {
    // Paints the snapshot onto item, which is either this card or the swap clone; interactivity,
    // the stored snapshot and the content/empty toggle are always applied to this card.
    this.isInteractive = ifInteractive;
    // playerId 0 marks an empty slot: the content is hidden and the unavailable background is
    // shown.
    if (snapshot.playerId == 0) {
      this.content.gameObject.SetActive(false);
      this.bgWhenUnable.gameObject.SetActive(true);
      _enemyPlayerInfo = null;
      return;
    } // if
    this.snapshot = snapshot;
    this.content.gameObject.SetActive(true);
    this.bgWhenUnable.gameObject.SetActive(false);

    item.playerId = snapshot.playerId;
    item.playerName.text = snapshot.playerName;
    item.level.text = snapshot.level.ToString();
    item.labelPower.text = snapshot.power.ToString();
    item.powerSlider.value = snapshot.powerSliderValue;
    item.resSlider.value = snapshot.hasResourcesSliderValue;
    item.labelRes.text = snapshot.hasResources.ToString();
    item._enemyPlayerInfo = snapshot.enemyPlayerInfo;
    item.spriteIcon.spriteName = snapshot.iconName;
    item.imgFrame.spriteName = snapshot.frameName;
    item._UpdateBuff(snapshot.enemyPlayerInfo);

    var health = snapshot.health;
    item.healthFlag.value = snapshot.healthSliderValue;
    // A health bar at or below 0.1 turns on the blood warning animation.
    if (item.healthFlag.value <= 0.1) {
      item.bloodAnimation.gameObject.SetActive(true);
    } // if
    else {
      item.bloodAnimation.gameObject.SetActive(false);
    } // else
    // A negative health.Key leaves the health label empty.
    item.labelHealth.text = (health.Key >= 0) ? health.Key.ToString() : string.Empty;

    // canFight is read as a GuildFightEnemyStatus. In battle or recovering shows a status label
    // instead of the button, idle shows the button only on interactive cards, and any other value
    // leaves both as they were.
    switch ((GuildManager.GuildFightEnemyStatus)snapshot.enemyPlayerInfo.canFight) {
    case GuildManager.GuildFightEnemyStatus.GUILD_ENEMY_MEMBER_STATUS_IN_FIGHT:
      item.labelRecovering.text = OTManager.Get("button_label_in_battle");
      item.labelRecovering.gameObject.SetActive(true);
      item.offeniveBtn.gameObject.SetActive(false);
      break;
    case GuildManager.GuildFightEnemyStatus.GUILD_ENEMY_MEMBER_STATUS_IN_RECOVER:
      item.labelRecovering.text = OTManager.Get("button_label_recover");
      item.labelRecovering.gameObject.SetActive(true);
      item.offeniveBtn.gameObject.SetActive(false);
      break;
    case GuildManager.GuildFightEnemyStatus.GUILD_ENEMY_MEMBER_STATUS_IN_IDLE:
      item.labelRecovering.gameObject.SetActive(false);
      item.offeniveBtn.gameObject.SetActive(ifInteractive);
      break;
    default:
      break;
    } // switch
  } // EnemyItemInfo

  public void EnemyItemInfo(GuildFightEnemyItem item, EnemyPlayerInfo data) {
    // Builds the snapshot from raw data and then paints it through the snapshot overload; null
    // data or playerId 0 shows the empty slot instead.
    if (null == data || data.playerId == 0) {
      this.content.gameObject.SetActive(false);
      this.bgWhenUnable.gameObject.SetActive(true);
      _enemyPlayerInfo = null;
      return;
    } // if

    // The snapshot object is created on the first fill and reused by later updates.
    if (snapshot == null) {
      snapshot = new GuildManager.GuildFightPromtingEnemySnapshot();
    } // if

    this.content.gameObject.SetActive(true);
    this.bgWhenUnable.gameObject.SetActive(false);

    snapshot.promotingType = promotingType;
    snapshot.playerId = data.playerId;
    snapshot.playerName = data.nickname;

    snapshot.level = data.level;

    GuildProxy guildProxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
    snapshot.power = data.power;
    // Power is scaled against the largest enemy power of the same promoting type; for example,
    // power 5000 against a max of 20000 gives 0.25, and a max of 0 fills the bar.
    snapshot.powerSliderValue =
      guildProxy.maxEnemyPower[promotingType] == 0 ? 1
      : (((float)data.power) / guildProxy.maxEnemyPower[promotingType]);

    snapshot.hasResourcesSliderValue = GuildManager.instance.CalculateResourceRate(data);
    // The displayed resources are the enemy's point scaled by the rate; for example, point 1000 at
    // rate 0.3 gives 300.
    snapshot.hasResources = (int)(data.point * snapshot.hasResourcesSliderValue);
    snapshot.enemyPlayerInfo = data;
    snapshot.iconName = data.icon.ToString();
    snapshot.frameName = ItemManager.instance.GetIconFromId(data.frameId);

    // 取得第一只英雄血量不满的队伍
    var team = GuildManager.instance.GetFirstAvailableTeam(data.teams);
    // The selected team supplies the dead-hero health, the health pair and the hero list; with a
    // null team, heroIdsInTeam stays empty after the Clear below.
    snapshot.maxHealthOfDeadHeros = GuildManager.instance.GetMaxHealthOfDeadHeros(team);
    snapshot.health = GuildManager.instance.CalculateEnemyHerosHealth(team);

    snapshot.heroIdsInTeam.Clear();
    if (null != team) {
      //set fighter info for enemy
      for (int i = 0; i < team.heros.Length; i++) {
        snapshot.heroIdsInTeam.Add(team.heros[i].cfg_id);
      }
    } // if

    // 更新整队的总血量slider
    snapshot.healthTotalSliderValue =
        guildProxy.maxEnemyHealth[promotingType] == 0
        || snapshot.health.Value < 0
        || snapshot.health.Key < 0 ? 1
        : (((float)snapshot.health.Value) / guildProxy.maxEnemyHealth[promotingType]);

    // 更新整队的当前英雄血量slider
    snapshot.healthSliderValue = (snapshot.health.Value <= 0 || snapshot.health.Key < 0) ? 1 * snapshot.healthTotalSliderValue
      : (((float)snapshot.health.Key) / snapshot.health.Value * snapshot.healthTotalSliderValue);
    // The total bar is health.Value over the type's max, and this bar is Key over Value times the
    // total bar. With Key 300, Value 600 and a max of 1200, the total is 0.5 and this bar is 0.25.
    // A max of 0 or a negative Key or Value gives a total bar of 1, and Key 0 forces this bar to
    // 0.
    if (snapshot.health.Key == 0) {
      snapshot.healthSliderValue = 0;
    } // if     
    // update common data

    EnemyItemInfo(item, snapshot);
  } // EnemyItemInfo

  public void PlayChangedAnimation(GuildManager.GuildFightPromtingEnemySnapshot newSnapshot) {
    // The tween starts only when at least one of the three bar values differs from the stored
    // snapshot.
    if (true == IsNeedPlayingChangedAnimation(this.snapshot, newSnapshot)) {
      StartCoroutine(_DoPlayChangedAnimation(newSnapshot));
    } // if
  } // PlayChangedAnimation

  /// <summary>
  /// After 0.7 s the bars are stepped every 0.01 s. Each bar drops by at most 0.02 per step but
  /// rises to its target in one step, so health falling from 0.50 to 0.40 takes five steps.
  /// </summary>
  public IEnumerator _DoPlayChangedAnimation(GuildManager.GuildFightPromtingEnemySnapshot newSnapshot) {
    yield return new WaitForSeconds(0.7f);
    while (!IsChangedAnimationOver(newSnapshot)) {
      _hSlider.SetValue(healthFlag.value
        + Mathf.Max(-0.02f, newSnapshot.healthSliderValue - healthFlag.value), 0);

      // Inverts healthSliderValue = Key / Value * total: with Value 600, a total bar of 0.5 and a
      // bar of 0.25, the label reads 300.
      int healthValue = (int)(newSnapshot.health.Value * healthFlag.value / newSnapshot.healthTotalSliderValue);
      labelHealth.text = healthValue >= 0 ? healthValue.ToString() : string.Empty;

      _rSlider.SetValue(resSlider.value
        + Mathf.Max(-0.02f, newSnapshot.hasResourcesSliderValue - resSlider.value), 0);
      labelRes.text = ((int)(newSnapshot.enemyPlayerInfo.point * resSlider.value)).ToString();

      _pSlider.SetValue(powerSlider.value
        + Mathf.Max(-0.02f, newSnapshot.powerSliderValue - powerSlider.value), 0);

      yield return new WaitForSeconds(0.01f);
    } // while
  } // _DoPlayChangedAnimation

  public bool IsChangedAnimationOver(GuildManager.GuildFightPromtingEnemySnapshot newSnapshot) {
    // Uses exact float equality, so the loop above ends only when all three bars sit exactly on
    // their targets.
    return healthFlag.value == newSnapshot.healthSliderValue &&
      resSlider.value == newSnapshot.hasResourcesSliderValue &&
      powerSlider.value == newSnapshot.powerSliderValue;
  } // IsChangedAnimationOver

  public bool IsNeedPlayingChangedAnimation(GuildManager.GuildFightPromtingEnemySnapshot oldSnapshot,
    GuildManager.GuildFightPromtingEnemySnapshot newSnapshot) {
    return !(oldSnapshot.hasResourcesSliderValue == newSnapshot.hasResourcesSliderValue &&
    oldSnapshot.healthSliderValue == newSnapshot.healthSliderValue &&
    oldSnapshot.powerSliderValue == newSnapshot.powerSliderValue);
  } // IsNeedPlayingChangedAnimation

  public IEnumerator PlayAnimation() {
    // Waits 0.38 s while the fight effect shows, then runs the swap: three coroutines run in
    // parallel, and _AfterAnimation restores the layout when the clone's steps are done.
    yield return new WaitForSeconds(0.38f);
    fightAnimation.gameObject.SetActive(false);
    goRejoin.gameObject.SetActive(false);

    isPlaying = true;
    // 拷贝一个
    if (null == dumy) {
      // The clone is added under this card's parent only once, so dumy persists across swaps.
      var goClone = gameObject.transform.parent.gameObject.AddChild(gameObject);
      goClone.name += "clone";
      goClone.transform.localPosition = new Vector3() {
        x = transform.localPosition.x,
        y = transform.localPosition.y - this.bg.height,
        z = transform.localPosition.z
      };
      dumy = goClone.gameObject.GetComponent<GuildFightEnemyItem>();
    } // if
    // 换第二个人的数据 ・dumy
    EnemyItemInfo(dumy, _enemyPlayerInfo);
    // 播放第一个上移动画 ・dumy      
    StartCoroutine("PlayDumyAnimation");
    // 播放第二个人的入场动画(下降) ・self
    StartCoroutine("PlaySelfAnimation");

    StartCoroutine("_AfterAnimation");
  } // PlayAnimation

  void OnDisable() {
    // If the card is disabled mid-swap, this repeats _AfterAnimation's cleanup, because
    // deactivating the GameObject stops its coroutines. It repaints with the latest info, puts
    // this card back at y 134.1, then hides and parks the clone at y -204.
    this.fightAnimation.gameObject.SetActive(false);
    this.goRejoin.gameObject.SetActive(false);
    if (isPlaying == true) {
      isPlaying = false;
      // 更正Dumy
      EnemyItemInfo(this, _enemyPlayerInfo);

      transform.localPosition = new Vector3(transform.localPosition.x, _posSelfUpFrom);
      if (null != dumy) {
        dumy.gameObject.SetActive(false);
        dumy.transform.localPosition = new Vector3(transform.localPosition.x, _posDumyUpBeforeTouchFrom);
      } // if
    } // if
  } // OnDisable

  public IEnumerator PlayDumyAnimation() {
    // Places the clone at y -201.27 and chains the tweens, waiting out each duration before the
    // next; the last tween settles the clone at 134.1, the y this card is restored to.
    dumy.transform.localPosition = new Vector3(transform.localPosition.x, _posDumyUpFrom);
    dumy.gameObject.SetActive(true);

    TweenPosition.Begin(dumy.gameObject, _durDumyUpBeforeTouch, new Vector3(transform.localPosition.x, _posDumyUpBeforeTouchTo));
    yield return new WaitForSeconds(_durDumyUpBeforeTouch);

    TweenPosition.Begin(dumy.gameObject, _durDumyUp, new Vector3(transform.localPosition.x, _posDumyUpTo));
    yield return new WaitForSeconds(_durDumyUp);

    TweenPosition.Begin(dumy.gameObject, _durDumyDown, new Vector3(transform.localPosition.x, _posDumyDownTo));
    yield return new WaitForSeconds(_durDumyDown);

    TweenPosition.Begin(dumy.gameObject, _durDumyBack, new Vector3(transform.localPosition.x, _posDumyBackTo));
    yield return new WaitForSeconds(_durDumyBack);

    TweenPosition.Begin(dumy.gameObject, _durDumyDown1, new Vector3(transform.localPosition.x, _posDumyDown1To));
    yield return new WaitForSeconds(dumy._durDumyDown1);

    TweenPosition.Begin(dumy.gameObject, _durDumyBack1, new Vector3(transform.localPosition.x, _posDumyBack1To));
  } // PlayDumyAnimation

  public IEnumerator PlaySelfAnimation() {
    // This card starts sliding out after the clone's first 0.08 s step.
    yield return new WaitForSeconds(_durDumyUpBeforeTouch);
    TweenPosition.Begin(gameObject, _durSelfUp, new Vector3(transform.localPosition.x, _posSelfUpTo));
  } // PlaySelfAnimation

  IEnumerator _AfterAnimation() {
    // Sum of the clone's six step durations, 0.74 s with the values above; this card's own 0.08 s
    // exit finishes well inside that span.
    float totalSeconds = _durDumyUp + _durDumyUpBeforeTouch + _durDumyDown + _durDumyBack + _durDumyBack1 + _durDumyDown1;

    yield return new WaitForSeconds(totalSeconds);
    // 调整位置
    this.EnemyItemInfo(this, _enemyPlayerInfo);
    transform.localPosition = new Vector3(transform.localPosition.x, _posSelfUpFrom);
    dumy.gameObject.SetActive(false);
    dumy.transform.localPosition = new Vector3(transform.localPosition.x, _posDumyUpBeforeTouchFrom);

    // An addReason of 3 flashes the rejoin marker for 0.38 s before the attack button is shown.
    if (null != _enemyPlayerInfo && _enemyPlayerInfo.addReason == 3) {
      offeniveBtn.gameObject.SetActive(false);
      goRejoin.SetActive(true);
      yield return new WaitForSeconds(0.38f);
      goRejoin.SetActive(false);
      offeniveBtn.gameObject.SetActive(true);
    } // if
    isPlaying = false;
  } // _AfterAnimation

  private void _UpdateBuff(EnemyPlayerInfo data) {
    // update buff effect
    if (data.buff <= 0) {
      spriteBuff.gameObject.SetActive(false);
      labelBuff.gameObject.SetActive(false);
    }
    else {
      spriteBuff.gameObject.SetActive(true);
      labelBuff.gameObject.SetActive(true);
      labelBuff.text = data.buff + "%";
    } // if
  } // _UpdateBuff

  private void _UpdateBuffEffects(EnemyPlayerInfo data) {
    // Groups the buff into tiers in steps of 15: buff 20 gives step 1 and tier 1, 45 gives step 3
    // and tier 2, and 100 gives step 6 and tier 3.
    int upStep = data.buff / 15;
    int index = 0;
    if (upStep == 1) {
      index = 1;
    }
    else if (upStep > 1 && upStep <= 3) {
      index = 2;
    }
    else if (upStep > 3 && upStep <= 6) {
      index = 3;
    }
    else {
      index = 4;
    } // if

    _ActiveBuffEffects(index);
  } // _UpdateBuffEffects

  private void _ActiveBuffEffects(int index) {

  } // _ActiveBuffEffects

  #endregion private
} // GuildFightEnemyItem
