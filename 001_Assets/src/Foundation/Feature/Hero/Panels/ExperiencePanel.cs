/*
 * Drives a hero experience screen where the player spends up to four experience-potion types to
 * level a hero. Taps and long presses on a potion slot go through _OnPress and _ExpUp to
 * _AddExpInterval. That method checks the level caps and the stock, then calls _AddExp on copies
 * of the state and commits them only if it succeeds. _AddExp walks a cumulative experience table
 * and has the progress bar animate each level crossed. The bar's LevelUpEvent calls back into
 * _LevelUpHandle to update the level label and play effects. Potions are only counted locally, and
 * the totals are sent as "use_goods" notifications when the panel is closed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using Basic;
using Basic.Managers;
using filiaonlinedemo;

/// <summary>
/// @brief 经验提升面板
/// </summary>
/// 
public class ExperiencePanel : Panel
{
    /// <summary>
    /// Filled on first use of _layout from the Layout_ExperiencePanel component on the same object.
    /// </summary>
    private Layout_ExperiencePanel _mLayout;
    /// <summary>
    /// Potion counts shown on each slot's label, one per entry of id. They are decremented locally
    /// as potions are used.
    /// </summary>
    List<int> sumtext = new List<int> { 0, 0, 0, 0 };
    int power;
    int maxPower = 100;
    float _maxWidth;
    bool displayDealing = false;
    bool _isRunning;
    int _oldLV;
    int _left;
    int _right;
    HeroData data;
    List<ItemGoods> list;
    /// <summary>
    /// Item ids of the four potion slots, matched to goods by index. goods must therefore have at
    /// most four entries, since id, sumtext and sum all hold four.
    /// </summary>
    List<int> id = new List<int> { 71, 72, 73, 70 };
    string fullExpNotice;
    Vector3 pos;
    /// <summary>
    /// Number of potions used per slot while the panel is open. OnClickgClose sends these counts to
    /// the server.
    /// </summary>
    List<int> sum = new List<int> { 0, 0, 0, 0 };
    bool State;
    List<int> _expList;
    int _level;
    float _px;
    bool _isPressed;
    float _time;
    /// <summary>
    /// Set before each bar animation to whether the slider was below full. _LevelUpHandle only
    /// counts a level-up when this is true.
    /// </summary>
    bool _ifLevelUp;

    private Layout_ExperiencePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExperiencePanel>();
            }
            return _mLayout;
        }
    }

    public List<GameObject> goods { get { return _layout.goods; } }
    public UILabel name { get { return _layout.name; } }
    public UILabel level { get { return _layout.level; } }
    public UILabel expFull { get { return _layout.expFull; } }
    public UISprite icon { get { return _layout.icon; } }
    public UISprite heroKind { get { return _layout.heroKind; } }
    public UISprite select { get { return _layout.select; } }
    public UIButton close { get { return _layout.close; } }
    public Phalanx stars { get { return _layout.stars; } }
    public List<UISprite> icons { get { return _layout.icons; } }
    public List<UISprite> bgicons { get { return _layout.bgicons; } }
    public float longPressDelay { get { return _layout.longPressDelay; } }
    public float interval { get { return _layout.interval; } }

    public HeroProxy proxy { get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; } }
    public GameObject specialEffects { get { return _layout.specialEffects; } }
    public ProgressAnimationPlayer progressPlayer { get { return _layout.progressPlayer; } }
    public UILabel txtGradeLevel { get { return _layout.txtGradeLevel; } }

    protected override void _PreStart()
    {
        level.text = string.Empty;
    }

    protected override void _Inited()
    {
        // _expList is cumulative: entry k is the total experience needed to finish level k+1. That
        // is why the progress code subtracts the previous entry.
        _expList = data.experienceLevel;
        _level = data.dynamicData.level;
        // Runs with power 0 and maxPower 100 and with alerts off, so it only draws the starting
        // bar state. The real values are assigned on the next two lines.
        _AddExp(0, ref power, ref maxPower, ref _level, ref _px, false);
        power = data.dynamicData.exp;
        maxPower = _expList[_level - 1];
        fullExpNotice = OTManager.Get("Hero_full_exp_notice");
        for (int i = 0; i < goods.Count; i++)
        {
            // Slots with no stock are greyed and show "0". Stocked slots show the owned count and
            // store it in sumtext.
            if (ItemManager.instance.GetGoodsNum(id[i]) > 0)
            {
                sumtext[i] = (int)ItemManager.instance.GetGoods(id[i]).num;
                goods[i].GetComponentInChildren<UILabel>().text = sumtext[i].ToString();
            }
            else
            {
                goods[i].GetComponentInChildren<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
                goods[i].GetComponentInChildren<UILabel>().text = "0";
            }
            icons[i].spriteName = ItemManager.instance.GetGoodsEntity(id[i]).icon;
            bgicons[i].spriteName = "bk_zhuangbei_01";
            bgicons[i].color = ItemManager.instance.GetGradeColor(ItemManager.instance.GetGoodsEntity(id[i]).quality);
            Pool.GetComponent<UIEventListener>(goods[i]).onPress += _OnPress;

        }
        Pool.GetComponent<UIEventListener>(close).onClick += OnClickgClose;
        _oldLV = data.dynamicData.level;
        level.text = data.dynamicData.level.ToString();
        progressPlayer.LevelUpEvent += _LevelUpHandle;
        // A level at or beyond the table length means the hero cannot gain experience, so the
        // full-experience notice is shown.
        if (_level >= _expList.Count)
        {
            expFull.gameObject.SetActive(true);
            expFull.text = fullExpNotice;
        }
        else
        {
            expFull.gameObject.SetActive(false);
        }
        pos = level.transform.localPosition;
        _ShowProgress(_level, power, false);
        specialEffects.SetActive(false);
    }

    void _OnPress(GameObject go, bool state)
    {
        // An event that arrives while not pressed and within 0.5 s of the last recorded press is
        // dropped. Handled releases reset _time to 0, so this mostly swallows the release and
        // re-press after _AddExpInterval has cleared _isPressed itself.
        if (!_isPressed && Time.realtimeSinceStartup - _time < 0.5f)
            return;
        _isPressed = state;
        if (state)
        {
            _time = Time.realtimeSinceStartup;
            StartCoroutine(_ExpUp(go));
        }
        else
        {
            // A release before longPressDelay counts as a tap and spends exactly one potion.
            // Longer holds were already handled by the _ExpUp loop.
            if (Time.realtimeSinceStartup - _time < longPressDelay)
            {
                _AddExpInterval(go);
                _time = 0;
            }
            _time = 0;
        }
    }

    /// <summary>
    /// _isRunning keeps only one repeat loop alive. After longPressDelay it uses one potion every
    /// interval seconds until _isPressed goes false, either by release or by _AddExpInterval
    /// stopping at a limit.
    /// </summary>
    System.Collections.IEnumerator _ExpUp(GameObject go)
    {
        if (!_isRunning)
        {
            _isRunning = true;
            yield return new WaitForSeconds(longPressDelay);
            while (_isPressed)
            {
                _AddExpInterval(go);
                yield return new WaitForSeconds(interval);
            }
            _isRunning = false;
        }
    }

    void _AddExpInterval(GameObject go)
    {
        // Finds the pressed slot's index, which picks the potion id and counter for this use.
        int i = goods.FindIndex(btn => btn.gameObject == go);
        UILabel num = go.GetComponentInChildren<UILabel>();
        if (_level >= _expList.Count)
        {
            Hint.Show(OTManager.Get("Hero_max_level_notice"));
            _isPressed = false;
            return;
        }
        // At the player's hero level cap with the bar already full, no more experience can be
        // added.
        if (_level == PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv && power >= maxPower)
        {
            Hint.Show(OTManager.Get("Hero_hero_level_limit"));
            _isPressed = false;
            return;
        }
        if (_level > PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
        {
            Hint.Show(OTManager.Get("Hero_hero_level_limit"));
            _isPressed = false;
            return;
        }
        // The remaining stock is read back from the slot label, which mirrors sumtext.
        if (int.Parse(num.text) <= 0)
        {
            Hint.Show(OTManager.Get("Hero_no_expence_potion"));
            go.GetComponentInChildren<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
            _isPressed = false;
            return;
        }

        // _AddExp works on copies, so a refused add (false) leaves the panel's experience, level
        // and bar fraction unchanged.
        int _power = power;
        int _maxPower = maxPower;
        int _level_ajust = _level;
        float _px_ajust = _px;
        if (_AddExp(ItemManager.instance.GetGoodsEntity(id[i]).event_value, ref _power, ref _maxPower, ref _level_ajust, ref _px_ajust))
        {
            power = _power;
            maxPower = _maxPower;
            _level = _level_ajust;
            _px = _px_ajust;
            sum[i]++;
            num.text = (--sumtext[i]).ToString();
        }
        // When the last potion of a slot is used it is greyed at once and any long press stops.
        if (int.Parse(num.text) <= 0)
        {
            go.GetComponentInChildren<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
            _isPressed = false;
            return;
        }
    }

    /// <summary>
    /// Adds addExp and, while the total exceeds the current level's cumulative threshold, advances
    /// one level per loop and plays a full bar each time. Example with table {100,250,450}, level
    /// 1, exp 90, add 200: 290&gt;100 gives threshold 250 at level 2; 290&gt;250 gives 450 at level
    /// 3; the loop ends. The bar is then drawn for 290 at level 3. Because the test is strict, an
    /// exact match stays on the level with a full bar.
    /// </summary>
    bool _AddExp(int addExp, ref int _exp, ref int _maxExp, ref int _level, ref float px, bool ifShowAlert = true)
    {
        _exp += addExp;
        while (_exp > _maxExp)
        {
            // At the last table level the surplus is dropped, experience is set to 0 and the bar
            // stays full.
            if (_level == _expList.Count)
            {
                addExp = 0;
                _exp = 0;
                px = 1;
                _ifLevelUp = progressPlayer.slider.value < 1;
                progressPlayer.AddAndPlay(px, ifShowAlert);
                progressPlayer.SetValue(px, 0);
                return true;
            }
            if (_level > _expList.Count)
            {
                if (ifShowAlert)
                {
                    Hint.Show(OTManager.Get("Hero_hero_level_limit"));
                }
                _isPressed = false;
                return false;
            }
            // At the player-imposed hero cap, experience is clamped to the threshold. The integer
            // division is 1 there, so px stays 1.
            if (_level == PlayerManager.instance.GetPlayerLevelUpData(PlayerManager.me.playerLevel).hero_max_lv)
            {
                if (ifShowAlert)
                {
                    Hint.Show(OTManager.Get("Hero_hero_level_limit"));
                }
                _exp = _maxExp;
                px = Mathf.Max(1, _exp / _maxExp);
                _ifLevelUp = progressPlayer.slider.value < 1;
                progressPlayer.AddAndPlay(px, ifShowAlert);
                progressPlayer.SetValue(px, 0);
                _isPressed = false;
                return true;
            }
            px = 1;
            // Reads the threshold of the next level before incrementing, e.g. level 2 takes
            // _expList[2] and becomes 3.
            _maxExp = _expList[_level++];
            _ifLevelUp = progressPlayer.slider.value < 1;
            progressPlayer.AddAndPlay(px, ifShowAlert);
            progressPlayer.SetValue(px, 0);
        }
        _ShowProgress(_level, _exp, ifShowAlert);
        return true;
    }

    /// <summary>
    /// Fraction of the current level done. With table {100,250,450}, level 3 and 290 exp:
    /// (290-250)/(450-250) = 0.2. Level 1 uses the raw exp over the first entry.
    /// </summary>
    void _ShowProgress(int _level, int power, bool ifShowAlert)
    {
        float calMaxLevelExp = (_level == 1) ? _expList[_level - 1] : _expList[_level - 1] - _expList[_level - 2];
        float calCurrLevelExp = (_level == 1) ? power : power - _expList[_level - 2];
        float calPLevelPercent = (float)(calCurrLevelExp / calMaxLevelExp);
        progressPlayer.AddAndPlay(calPLevelPercent, ifShowAlert);
        progressPlayer.SetValue(calPLevelPercent, 0);

    }

    /// <summary>
    /// Handler for the bar's LevelUpEvent. If the event is skipped because _ifLevelUp was false, it
    /// re-arms so the next level-up event counts. A counted event re-reads the hero, bumps the
    /// displayed level and restarts the effect by toggling it off and on.
    /// </summary>
    void _LevelUpHandle()
    {
        if (_ifLevelUp)
        {
            data = HeroManager.instance.GetAllHeroByPetid(data.tplID);
            _oldLV++;
            _ShowExp();
            level.text = _oldLV.ToString();
            Audio.PlayClip("FinishTask");
            specialEffects.SetActive(false);
            specialEffects.SetActive(true);
            ShowControl.Show(OTManager.Get("goods_has_leveled_up"), new Vector3(pos.x + 102.68f, pos.y + 122.25f, 0), 1, false, Color.green,true,1.3f);
        }
        else
        {
            _ifLevelUp = true;
        }
    }

    void _ShowExp()
    {
        // Clamps the displayed level to the table length and shows the full notice once it is
        // passed.
        if (_oldLV > _expList.Count)
        {
            expFull.gameObject.SetActive(true);
            expFull.text = fullExpNotice;
            _oldLV = _expList.Count;
        }
        else
        {
            expFull.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads the hero by id and fills the header: name, icon, type sprite, grade frame and stars.
    /// It also sets power and maxPower relative to the current level's span.
    /// </summary>
    public void UpdateExprience(int id)
    {
        data = HeroManager.instance.GetHeroByPetid(id);
        if (data != null)
        {
            string tmp = String.Empty;
            if (data.dynamicData.grade >= 7)
            {
                tmp = "[db35ff]" + ((data.dynamicData.grade - 7) == 0 ? String.Empty : "+" + (data.dynamicData.grade - 7).ToString());
            }
            else if (data.dynamicData.grade >= 4)
            {
                tmp = "[00fcff]" + ((data.dynamicData.grade - 4) == 0 ? String.Empty : "+" + (data.dynamicData.grade - 4).ToString());

            }
            else if (data.dynamicData.grade >= 2)
            {
                tmp = "[00ff00]" + ((data.dynamicData.grade - 2) == 0 ? String.Empty : "+" + (data.dynamicData.grade - 2).ToString());
            }
            else
            {
                tmp = String.Empty;
            }

            name.text = String.Format("{0}{1}", data.name, (String.Empty));
            icon.spriteName = data.icon;
            level.text = data.dynamicData.level.ToString();
            switch (data.type)
            {
                case HeroType.agi:
                    heroKind.spriteName = "Agility";
                    break;
                case HeroType.inte:
                    heroKind.spriteName = "Intelligence";
                    break;
                case HeroType.str:
                    heroKind.spriteName = "Strength";
                    break;
            }
            // The grade colour index is zero-padded to two digits, e.g. 3 gives "bk_yingxiong_03".
            select.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(data.dynamicData.grade).ToString().PadLeft(2, '0');
            power = (data.dynamicData.level == 1) ? 0 : data.dynamicData.exp - data.experienceLevel[data.dynamicData.level - 2];
            _left = power;
            maxPower = data.experienceLevel[data.dynamicData.level - 1] - ((data.dynamicData.level == 1) ? 0 : data.experienceLevel[data.dynamicData.level - 2]);
            stars.Reset(1, data.dynamicData.star, data.dynamicData.star);
            Vector3 starPos = stars.transform.localPosition;
            int width = stars.template.GetComponent<UISprite>().width;
            // Shifts the star row left by half the extra width so it stays centred: 3 stars of
            // width 20 move it left by 20.
            stars.transform.localPosition = new Vector3(starPos.x - (data.dynamicData.star - 1) * width / 2, starPos.y, starPos.z);
        }
    }

    private void OnClickgClose(GameObject go)
    {
        // Only slots with at least one use send a notification, carrying the hero template id, the
        // item id and the count.
        for (int i = 0; i < sum.Count; i++)
        {
            if (sum[i] > 0)
            {
                Facade.Instance.SendNotification("use_goods", new int[] { data.tplID, id[i], sum[i] });
            }
        }
        Facade.Instance.SendNotification("HIDE_HERO_UPEXPERIENCE_PANEL");

        Audio.PlayClickClose();
    }

    /// <summary>
    /// Unhooks the press and click handlers added in _Inited.
    /// </summary>
    protected override void _Dispose()
    {
        list = null;
        goods.ForEach(e => {
            Pool.GetComponent<UIEventListener>(e).onPress -= _OnPress;
        });
        Pool.GetComponent<UIEventListener>(close).onClick -= OnClickgClose;
    }
}
