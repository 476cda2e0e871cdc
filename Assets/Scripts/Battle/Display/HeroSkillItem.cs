/*
 * InitHero binds the item to a hero: it fills the static parts once and subscribes to the hero's
 * health, energy and die events, which then drive the bars. _Unbind drops those subscriptions on a
 * new InitHero and on destroy, so a former hero no longer updates this item.
 * SetEnergyAndBloodDisable hides the bars and burst marks and blocks the click until the next
 * InitHero. The mid bar sinks gradually toward the health bar but jumps up at once.
 */
using PureMVC.Patterns;
using UnityEngine;

// One of my heroes in the fight's bottom bar: icon, grade and stars, health and energy bars (the mid bar trails the
// health bar at midHpSpeed); a click asks for the super skill (DOTA_SUPER_SKILL) unless the fight is auto or a replay.
public class HeroSkillItem : MonoBehaviour
{
    private Layout_HeroSkillItem _mLayout;
    private Layout_HeroSkillItem _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_HeroSkillItem>(); } return _mLayout; } }

    private Hero _hero;
    private int _index;
    private bool _isDisabled;

    public Hero hero { get { return _hero; } }
    public int index { get { return _index; } }

    public void InitHero(Hero hero, int index)
    {
        // A reused item would otherwise keep the previous hero's handlers and answer to its
        // events.
        _Unbind();
        _hero = hero;
        _index = index;
        _isDisabled = false;
        // The hero and index are stored even when this returns, but no events are subscribed then.
        if (_layout == null || hero == null) return;

        if (_layout.imgHero != null && hero.baseData != null) _layout.imgHero.spriteName = hero.baseData.icon;
        HeroDynamicData d = hero.dynamicData;
        if (d != null)
        {
            if (_layout.imgGrade != null) _layout.imgGrade.spriteName = "grade_" + d.grade;
            if (_layout.txtGradeLevel != null) _layout.txtGradeLevel.text = d.level.ToString();
            if (_layout.phxStar != null) _layout.phxStar.Reset(1, d.star, d.star);
        }
        if (_layout.goEnergy != null) _layout.goEnergy.SetActive(true);
        if (_layout.goBlood != null) _layout.goBlood.SetActive(true);
        // Assigned with =, so a repeated InitHero replaces the click handler instead of adding
        // another.
        if (_layout.mBtn != null) Pool.GetComponent<UIEventListener>(_layout.mBtn.gameObject).onClick = _OnClick;

        hero.healthChange += _UpdateHealth;
        hero.energyChange += _UpdateEnergy;
        hero.die += _OnDie;
        _UpdateHealth();
        // The mid bar starts level with health, so it does not slide down from an earlier hero's
        // value.
        if (_layout.barHealthMid != null && _layout.barHealth != null) _layout.barHealthMid.value = _layout.barHealth.value;
        _UpdateEnergy();
    }

    public void SetEnergyAndBloodDisable()
    {
        _isDisabled = true;
        if (_layout == null) return;
        if (_layout.goEnergy != null) _layout.goEnergy.SetActive(false);
        if (_layout.goBlood != null) _layout.goBlood.SetActive(false);
        if (_layout.goBaoQi != null) _layout.goBaoQi.SetActive(false);
    }

    // a new order: the bars show the hero's carried-over health and energy at once
    public void TurnOverHealthChange()
    {
        _UpdateHealth();
        _UpdateEnergy();
        if (_layout != null && _layout.barHealthMid != null && _layout.barHealth != null) _layout.barHealthMid.value = _layout.barHealth.value;
    }

    void Update()
    {
        if (_layout == null || _layout.barHealthMid == null || _layout.barHealth == null) return;
        float mid = _layout.barHealthMid.value, to = _layout.barHealth.value;
        // Example: midHpSpeed 0.5, mid 0.8 and health 0.3 take 1 s to meet, falling 0.01 in a 0.02
        // s frame; Max stops it at the health value.
        if (mid > to) _layout.barHealthMid.value = Mathf.Max(to, mid - _layout.midHpSpeed * Time.deltaTime);
        else if (mid < to) _layout.barHealthMid.value = to;
    }

    void OnDestroy()
    {
        _Unbind();
    }

    private void _Unbind()
    {
        if (_hero == null) return;
        _hero.healthChange -= _UpdateHealth;
        _hero.energyChange -= _UpdateEnergy;
        _hero.die -= _OnDie;
        _hero = null;
    }

    private void _UpdateHealth()
    {
        if (_hero == null || _layout == null || _layout.barHealth == null) return;
        // A maxHealth of 0 shows an empty bar rather than dividing by zero.
        _layout.barHealth.value = _hero.maxHealth > 0 ? Mathf.Clamp01((float)_hero.health / _hero.maxHealth) : 0f;
    }

    private void _UpdateEnergy()
    {
        if (_hero == null || _layout == null) return;
        // Energy counts as full only with a positive maxEnergy and energy at or above it; the
        // burst marks show then unless the item is disabled.
        bool full = _hero.maxEnergy > 0 && _hero.energy >= _hero.maxEnergy;
        if (_layout.barEnergy != null) _layout.barEnergy.value = _hero.maxEnergy > 0 ? Mathf.Clamp01((float)_hero.energy / _hero.maxEnergy) : 0f;
        if (_layout.goBaoQi != null) _layout.goBaoQi.SetActive(full && !_isDisabled);
        if (_layout.waitFX != null) _layout.waitFX.SetActive(full && !_isDisabled);
    }

    private void _OnDie()
    {
        _UpdateHealth();
        // A dead hero loses the burst marks even if its energy is full.
        if (_layout != null && _layout.goBaoQi != null) _layout.goBaoQi.SetActive(false);
        if (_layout != null && _layout.waitFX != null) _layout.waitFX.SetActive(false);
    }

    private void _OnClick(GameObject go)
    {
        if (_hero == null || _isDisabled) return;
        DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        // The super skill is not asked for in an auto fight, a replay or after the game is over.
        if (proxy == null || proxy.isAuto || proxy.isReplay || proxy.isGameOver) return;
        Facade.Instance.SendNotification("DOTA_SUPER_SKILL", _hero);
    }
}
