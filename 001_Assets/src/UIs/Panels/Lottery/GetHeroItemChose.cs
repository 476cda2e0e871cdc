/*
 * Handles one entry of a scrolling hero list; pressing it spends the item selected in the parent
 * HeroChosePanel to give the hero experience. A short tap feeds once. Holding past longPressDelay
 * feeds every interval until release, a refused check, or a scroll drag. Each feed runs the level
 * maths in _AddExp on copies of exp, max exp, level and bar fill, and commits them only on
 * success. Usage counts live in the parent's usedDict and usedNum. The shown level moves
 * separately, through the progress player's LevelUpEvent. Init must run with a parent and hero
 * data before any press.
 */
using System.Collections;
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using UnityEngine;

public class GetHeroItemChose : MonoBehaviour
{
    #region 属性(Property)

    private Layout_GetHeroItemChose _mLayout;

    private Layout_GetHeroItemChose _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GetHeroItemChose>();
            }
            return _mLayout;
        }
    }

    public UILabel name
    {
        get { return _layout.name; }
    }


    public UISprite imgItem
    {
        get { return _layout.imgItem; }
    }

    public UILabel levelLabel
    {
        get { return _layout.levelLabel; }
    }

    public GameObject bg
    {
        get { return _layout.bg; }
    }

    public UISprite selectionSprite
    {
        get { return _layout.selectionSprite; }
    }

    public UILabel expFullTips
    {
        get { return _layout.expFullTips; }
    }

    public GameObject parent
    {
        get { return _layout.parent; }
    }

    public UISprite propSprite
    {
        get { return _layout.propSprite; }
    }

    public ProgressAnimationPlayer sliderForegroundSprite
    {
        get { return _layout.sliderForegroundSprite; }
    }

    public GameObject levelUpEffect
    {
        get { return _layout.levelUpEffect; }
    }

    public UILabel usedNumLabel
    {
        get { return _layout.usedNumLabel; }
    }

    public float longPressDelay
    {
        get { return _layout.longPressDelay; }
    }

    public float delay
    {
        get { return _layout.delay; }
    }

    public float interval
    {
        get { return _layout.interval; }
    }

    public ProgressAnimationPlayer player
    {
        get { return _layout.player; }
    }

    public Vector3 effectsPos1
    {
        get { return _layout.effectsPos1; }
    }

    public Vector3 effectsPos2
    {
        get { return _layout.effectsPos2; }
    }

    private int _index;
    public int index
    {
        get { return _index; }
        set { _index = value; }
    }

    private UIScrollView _scrollView;
    private HeroData _heroData;

    private HeroChosePanel _parent;

    /// <summary>
    /// Total experience. It is compared with _expList, whose entries are cumulative totals per
    /// level.
    /// </summary>
    private float _exp;
    /// <summary>
    /// One-based level. _expList[_level - 1] is the total needed to fill it.
    /// </summary>
    private int _level;
    private List<int> _expList;
    private float _maxExp = 10;
    /// <summary>
    /// Bar fill for the current level, from 0 to 1.
    /// </summary>
    private float _px;

    private Vector3 _startsInitPosition;

    private int _thisUsedNum;

    /// <summary>
    /// Setting this also rewrites the usage label, so 3 shows as ×3.
    /// </summary>
    private int thisUsedNum
    {
        get { return _thisUsedNum; }
        set
        {
            _thisUsedNum = value;
            usedNumLabel.text = "×" + _thisUsedNum;
        }
    }

    /// <summary>
    /// Guards _ExpUp so that only one repeat loop runs at a time.
    /// </summary>
    private bool _isRunning;
    /// <summary>
    /// Set by a drag during the current press, so the release is not counted as a tap.
    /// </summary>
    private bool _isDraged;
    private bool _isPressed;
    /// <summary>
    /// Realtime when the last press began, reset to 0 on release. It drives the tap/long-press
    /// split and the 0.5 s filter in _OnPress.
    /// </summary>
    private float _time;

    private ItemGoods _usingItem;

    private string _maxLevelNotice;
    private string _heroLevelMoreThanPlayerLevel;
    private string _expFullNotice;
    
    //动画用
    private int _showLevel;
    /// <summary>
    /// These shown values trail the real ones and advance in _LevelUpHandle.
    /// </summary>
    private int _showExp;
    private int _showMaxExp;
    /// <summary>
    /// True when the slider was below full before the last AddAndPlay. _LevelUpHandle advances the
    /// shown level only while it is set.
    /// </summary>
    private bool _ifLevelUp;

    private UIPanel _thisPanel;
    #endregion


    #region 方法(Method)

    public Phalanx stars
    {
        get { return _layout.stars; }
    }

    /// <summary>
    /// Caches notice texts and the stars' base position, which Init restores before re-centring. It
    /// also hides the label and effect and hooks press and drag on bg.
    /// </summary>
    private void Awake()
    {
        _maxLevelNotice = OTManager.Get("Hero_max_level_notice");
        _heroLevelMoreThanPlayerLevel = OTManager.Get("Hero_hero_level_limit");
        _expFullNotice = OTManager.Get("Hero_full_exp_notice");
        _startsInitPosition = stars.transform.localPosition;
        thisUsedNum = 0;
        usedNumLabel.gameObject.SetActive(false);
        levelUpEffect.SetActive(false);
        _scrollView = parent.GetComponent<UIScrollView>();
        _thisPanel = parent.GetComponent<UIPanel>();
        Pool.GetComponent<UIEventListener>(bg).onPress += _OnPress;
        Pool.GetComponent<UIEventListener>(bg).onDrag += _OnDrag;
    }

    /// <summary>
    /// Performs one feed attempt. Each refused check shows a notice and clears _isPressed, which
    /// also ends a running long-press loop.
    /// </summary>
    void _AddExpInterval()
    {
        if (_scrollView.isDragging)
        {
            _isPressed = false;
            return;
        }

        if (_level >= _expList.Count)
        {
            Hint.Show(_maxLevelNotice);
            _isPressed = false;
            return;
        }

        // At the player's hero level cap, feeding is refused only once the current level is full.
        if (_level == PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
        {
            if (_exp >= _maxExp)
            {
                Hint.Show(_heroLevelMoreThanPlayerLevel);
                _isPressed = false;
                return;
            }
        }

        if (_level > PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
        {
            Hint.Show(_heroLevelMoreThanPlayerLevel);
            _isPressed = false;
            return;
        }

        // Compares the parent's total used count with the held quantity of the parent's selected
        // item.
        if (_usingItem == null || _GetUsedNum(_heroData.tplID) >= ItemManager.instance.GetGoods(_parent.usingItemId, 0).num)
        {
            Hint.Show(OTManager.Get("goods_had_used", ItemManager.instance.GetGoodsEntity(_parent.usingItemId).goods_name));
            _isPressed = false;
            return;
        }

        // Works on copies so that a refused add leaves the fields unchanged.
        float tempExp = _exp;
        float tempMaxExp = _maxExp;
        int tempLevel = _level;
        float tempPx = _px;

        bool ifAddExpSuccess = _AddExp(_GetExp(_usingItem.goodsId), ref tempExp, ref tempMaxExp, ref tempLevel, ref tempPx, true);
        if (ifAddExpSuccess)
        {
            _exp = tempExp;
            _maxExp = tempMaxExp;
            _level = tempLevel;
            _px = tempPx;

            Audio.PlayClip("FinishTask");
            // Turning the effect off and then on re-enables it on every success, even when it is
            // already active.
            levelUpEffect.SetActive(false);
            levelUpEffect.SetActive(true);

            _AddUsedNum(_heroData.tplID);
        }

    }

    private void _OnDrag(GameObject go, Vector2 g)
    {
        _isDraged = true;
    }

    /// <summary>
    /// An event that arrives while not pressed and within 0.5 s of _time is dropped. Press-down
    /// records the time and starts _ExpUp. Release counts as a tap only if the press was shorter
    /// than longPressDelay with no drag. A tap feeds once and shows the label until
    /// disappearUsedNumLabel hides it after delay.
    /// </summary>
    private void _OnPress(GameObject go, bool state)
    {
        if (!_isPressed && Time.realtimeSinceStartup - _time < 0.5f) return;
        // The selected item is read again on every event, so a new selection in the parent applies
        // from the next press.
        _usingItem = ItemManager.instance.GetGoods(_parent.usingItemId, 0);

        _isPressed = state;
        if (state)
        {
            _time = Time.realtimeSinceStartup;
            StartCoroutine(_ExpUp());
        }
        else
        {
            if (Time.realtimeSinceStartup - _time < longPressDelay && !_isDraged)
            {
                _AddExpInterval();
                if (_thisUsedNum > 0)
                {
                    usedNumLabel.gameObject.SetActive(true);
                    StartCoroutine(disappearUsedNumLabel());
                }
                _time = 0;
                _isDraged = false;
            }
            else
            {
                _isDraged = false;
                _time = 0;
            }
        }
    }

    /// <summary>
    /// A short tap also starts this coroutine. By the time the delay ends, _isPressed is already
    /// false, so the loop and the hide do not run.
    /// </summary>
    IEnumerator _ExpUp()
    {
        if (!_isRunning)
        {
            _isRunning = true;
            yield return new WaitForSeconds(longPressDelay);
            bool isPressedBefore = _isPressed;
            while (_isPressed && !_scrollView.isDragging)
            {
                _AddExpInterval();
                if (_thisUsedNum > 0)
                {
                    usedNumLabel.gameObject.SetActive(true);
                }
                yield return new WaitForSeconds(interval);
            }
            _isRunning = false;
            if (isPressedBefore)
            {
                StartCoroutine(disappearUsedNumLabel());
            }
        }
    }

    IEnumerator disappearUsedNumLabel()
    {
        yield return new WaitForSeconds(delay);
        usedNumLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 英雄界面左侧英雄信息的初始化
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="heroData"></param>
    public void Init(HeroChosePanel parent, HeroData heroData)
    {
        // Resets the stars first so that repeated Init calls do not stack the offset below. A null
        // heroData returns after this, keeping the earlier hero's state.
        stars.transform.localPosition = _startsInitPosition;
        _thisUsedNum = 0;

        if (heroData == null)
        {
            return;
        }

        levelUpEffect.SetActive(false);
        _heroData = heroData;
        stars.Reset(1, _heroData.dynamicData.star, _heroData.dynamicData.star);

        int gridWidth = stars.template.GetComponent<UISprite>().width;
        Vector3 startPosition = stars.transform.localPosition;
        // Centres the star row by moving it left half a width per extra star, using integer maths.
        // Three stars of width 30 shift by 2*30/2 = 30.
        stars.transform.localPosition = new Vector3(startPosition.x - (_heroData.dynamicData.star - 1) * gridWidth / 2, startPosition.y, startPosition.z);
        string appendLevel = string.Empty;
        if (heroData.dynamicData.grade >= 7)
        {
            appendLevel = "[db35ff]" + (heroData.dynamicData.grade - 7 == 0 ? string.Empty : "+" + (heroData.dynamicData.grade - 7));
        }
        else if (heroData.dynamicData.grade >= 4)
        {
            appendLevel = "[00fcff]" + (heroData.dynamicData.grade - 4 == 0 ? string.Empty : "+" + (heroData.dynamicData.grade - 4));
        }
        else if (heroData.dynamicData.grade >= 2)
        {
            appendLevel = "[00ff00]" + (heroData.dynamicData.grade - 2 == 0 ? string.Empty : "+" + (heroData.dynamicData.grade - 2));
        }
        else
        {
            appendLevel = string.Empty;
        }
        name.text = string.Format("[b8fffe]{0}[-]{1}", heroData.name, string.Empty);

        string sprite = string.Empty;
        switch (_heroData.type)
        {
            case HeroType.AGI:
                sprite = "Agility";
                break;
            case HeroType.INT:
                sprite = "Intelligence";
                break;
            case HeroType.STR:
                sprite = "Strength";
                break;
            default:
                break;
        }
        propSprite.spriteName = sprite;

        _parent = parent;
        _expList = heroData.experienceLevel;
        _exp = heroData.dynamicData.exp;
        _level = heroData.dynamicData.level;
        // Requires the level to be at least 1 and within _expList.
        _maxExp = _expList[_level - 1];
        imgItem.spriteName = heroData.icon;
        // The frame sprite ends with the grade colour padded to two digits, so colour 3 gives
        // bk_yingxiong_03.
        selectionSprite.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(heroData.dynamicData.grade).ToString().PadLeft(2, '0');

        // Adding 0 only computes and plays the bar fill for the stored exp, with no notices. The
        // ref arguments are the fields themselves.
        _AddExp(0, ref _exp, ref _maxExp, ref _level, ref _px);

        _showLevel = _level;
        _showExp = (int)_exp;
        _showMaxExp = (int)_maxExp;

        // Removing the handler first keeps repeated Init calls from subscribing twice.
        player.LevelUpEvent -= _LevelUpHandle;
        player.LevelUpEvent += _LevelUpHandle;

        _ShowExp();
    }

    private void _ShowExp()
    {
        levelLabel.text = _showLevel.ToString();

        // A level at or past the last _expList entry shows the full-exp notice.
        if (_showLevel >= _expList.Count)
        {
            expFullTips.gameObject.SetActive(true);
            expFullTips.text = _expFullNotice;
        }
        else
        {
            expFullTips.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Treats the entry as visible when clipOffset.y minus its y, plus 68, lies between 0 and the
    /// clip height.
    /// </summary>
    bool _CheckInScrollView()
    {
        Vector3 clipPosition = _thisPanel.clipOffset;
        float panelHeight = _thisPanel.baseClipRegion.w;
        float delta = (clipPosition.y - transform.localPosition.y) + 68f;
        return delta > 0 && delta < panelHeight;
    }

    /// <summary>
    /// When _ifLevelUp is set, advances the shown level and max exp. In that case, if the entry is
    /// in view, it also shows a floating text 210 units right of the icon in uiLayer2D space. When
    /// the flag is clear, the event only sets it, so the next event counts.
    /// </summary>
    private void _LevelUpHandle()
    {
        if (_ifLevelUp)
        {
            _showLevel++;
            _showMaxExp = _expList[_showLevel - 1];
            _ShowExp();
            Log.Debug(imgItem.transform.localPosition + " , " + imgItem.transform.position);
            Vector3 pos = Scene.Instance.uiLayer2D.InverseTransformPoint(imgItem.transform.position);
            if (_CheckInScrollView())
                ShowControl.Show(OTManager.Get("goods_has_leveled_up"), new Vector3(pos.x + 210, pos.y, pos.z), 1, false, Color.green, true, 1.3f);
            Audio.PlayClip("puluoskill1");
        }
        else
        {
            _ifLevelUp = true;
        }
    }

    /// <summary>
    /// 给强化界面滑块条加EXP
    /// </summary>
    /// <param name="addExp"></param>
    /// <param name="_exp"></param>
    bool _AddExp(int addExp, ref float _exp, ref float _maxExp, ref int _level, ref float px, bool ifShowAlert = false)
    {
        // The parameters shadow fields of the same name, so changes go to the caller's variables,
        // while _ifLevelUp and _isPressed are still fields. Each level crossed plays a full bar,
        // then the remainder sets px. Example: list 100, 250, 450, level 1, exp 90, add 200 gives
        // 290. That passes 100 (level 2, max 250) and 250 (level 3, max 450), so px =
        // (290-250)/(450-250) = 0.2.
        _exp += addExp;

        while (_exp > _maxExp)
        {
            // At the last listed level, an overflow resets exp to 0, shows a full bar and still
            // reports success.
            if (_level == _expList.Count)
            {
                addExp = 0;
                _exp = 0;
                px = 1;
                _ifLevelUp = sliderForegroundSprite._GetValue() < 1f;
                player.AddAndPlay(px, ifShowAlert);
                return true;
            }
            else if (_level > _expList.Count)
            {
                if (ifShowAlert) Hint.Show(_maxLevelNotice);
                _isPressed = false;
                return false;
            }
            else if (_level >= PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
            {
                // At the player's hero cap, exp is clamped to the level maximum, so px comes out
                // as 1 and the bar shows full.
                if (ifShowAlert) Hint.Show(_heroLevelMoreThanPlayerLevel);
                _exp = _maxExp;
                px = Mathf.Max(1, _exp / _maxExp);

                _ifLevelUp = sliderForegroundSprite._GetValue() < 1f;
                player.AddAndPlay(px, ifShowAlert);

                _isPressed = false;
                return true;
            }
            else
            {
                px = 1;
                // Reads the next threshold before the increment, so the old level is the index.
                _maxExp = _expList[_level++];
                _ifLevelUp = sliderForegroundSprite._GetValue() < 1f;
                player.AddAndPlay(px, ifShowAlert);
            }
        }

        // a is the span of the current level and b is the exp within it. Level 1 counts from 0.
        float a = _level == 1 ? _expList[_level - 1] : _expList[_level - 1] - _expList[_level - 2];
        float b = _level == 1 ? _exp : _exp - _expList[_level - 2];
        px = Mathf.Min(1, b / a);

        _ifLevelUp = sliderForegroundSprite._GetValue() < 1f;
        player.AddAndPlay(px, ifShowAlert);
        return true;
    }

    /// <summary>
    /// Returns the parent's total used count.
    /// </summary>
    int _GetUsedNum(int id)
    {
        return _parent.usedNum;
    }

    void _AddUsedNum(int id)
    {
        _AddUsedNum(id, 1);
    }

    /// <summary>
    /// Adds num to the parent's per-id count, creating the key on first use, to the parent's total,
    /// and to this entry's count, which refreshes the label.
    /// </summary>
    void _AddUsedNum(int id, int num)
    {
        if (_parent.usedDict.ContainsKey(id)) _parent.usedDict[id] += num;
        else _parent.usedDict.Add(id, num);
        _parent.usedNum += num;
        thisUsedNum += num;
    }

    /// <summary>
    /// The experience per item is the goods entity's event_value.
    /// </summary>
    int _GetExp(int id)
    {
        return ItemManager.instance.GetGoodsEntity(id).event_value;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(bg).onPress -= _OnPress;
    }
    #endregion


}
