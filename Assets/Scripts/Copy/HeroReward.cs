/*
 * UpdateContent draws the hero's stored state. UpdateExp then animates from the exp before the
 * gain to the stored exp over FILL_TIME seconds, or draws the final state at once when the hero is
 * at the level cap or the gain is not positive. Levels come from hero.experienceLevel, read as
 * cumulative thresholds: the entry at index level-1 is the exp needed to leave that level. The
 * layout component is fetched on first use, and every widget property forwards to it.
 */
using System.Collections;
using UnityEngine;
using NetProtocol;

// A hero of the team on the copy result: photo, level, grade and the exp it gained (bar filled up, level-ups shown).
public class HeroReward : MonoBehaviour
{
    private const float FILL_TIME = 0.5f;

    private Layout_HeroReward _mLayout;

    private Layout_HeroReward _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_HeroReward>();
            return _mLayout;
        }
    }

    public int MAX_LEVEL { get { return _layout.MAX_LEVEL; } }
    public UISprite imgPhoto { get { return _layout.imgPhoto; } }
    public UILabel txtLv { get { return _layout.txtLv; } }
    public UISlider barExp { get { return _layout.barExp; } }
    public UILabel txtExp { get { return _layout.txtExp; } }
    public UILabel txtLvup { get { return _layout.txtLvup; } }
    public UISprite imgGrade { get { return _layout.imgGrade; } }
    public UILabel labelExpFull { get { return _layout.labelExpFull; } }
    public UILabel txtGradeLevel { get { return _layout.txtGradeLevel; } }

    public void UpdateContent(HeroData hero)
    {
        imgPhoto.spriteName = hero.icon;
        imgGrade.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(hero.dynamicData.grade).ToString().PadLeft(2, '0');
        txtGradeLevel.text = HeroManager.instance.ShowGradeTxtByLevel(hero.dynamicData.grade);
        txtLvup.gameObject.SetActive(false);
        txtExp.text = string.Empty;
        _ShowLevel(hero.dynamicData.level, hero.dynamicData.exp, hero);
    }

    public void UpdateExp(HeroData hero, int exp)
    {
        // A second call stops a running fill, so two fills never write to the same widgets.
        StopAllCoroutines();
        txtExp.text = "+" + exp;
        int level = hero.dynamicData.level;
        if (level >= _MaxLevel(hero) || exp <= 0)
        {
            _ShowLevel(level, hero.dynamicData.exp, hero);
            return;
        }
        // dynamicData.exp is taken as the exp after the gain, so the fill starts at that value
        // minus the gain.
        StartCoroutine(_FillExp(hero, hero.dynamicData.exp - exp));
    }

    private IEnumerator _FillExp(HeroData hero, int fromExp)
    {
        int toLevel = hero.dynamicData.level;
        int level = _LevelOfExp(hero, fromExp);
        float time = 0f;
        while (time < FILL_TIME)
        {
            yield return null;
            time += Time.deltaTime;
            // The cast truncates the interpolated exp; the last frame reaches the stored exp
            // because Clamp01 caps the ratio at 1.
            int exp = (int)Mathf.Lerp(fromExp, hero.dynamicData.exp, Mathf.Clamp01(time / FILL_TIME));
            // Capped at the stored level, so the animation never shows a level above the one the
            // hero holds.
            level = Mathf.Min(_LevelOfExp(hero, exp), toLevel);
            _ShowLevel(level, exp, hero);
        }
        // The final draw uses the exact stored level and exp, not the last interpolated frame.
        _ShowLevel(toLevel, hero.dynamicData.exp, hero);
        // The level-up label shows only when the stored level is above the level of the starting
        // exp.
        txtLvup.gameObject.SetActive(toLevel > _LevelOfExp(hero, fromExp));
    }

    private int _MaxLevel(HeroData hero)
    {
        int max = hero.experienceLevel.Count;
        // With thresholds [100, 300, 600] and MAX_LEVEL 0, the cap is 3; with an empty list it is
        // 1, so every level counts as full.
        return MAX_LEVEL > 0 ? Mathf.Min(MAX_LEVEL, Mathf.Max(max, 1)) : Mathf.Max(max, 1);
    }

    private int _LevelOfExp(HeroData hero, int exp)
    {
        int level = 1;
        while (level < _MaxLevel(hero) && level - 1 < hero.experienceLevel.Count && exp >= hero.experienceLevel[level - 1]) level++;
        return level;
    }

    private void _ShowLevel(int level, int exp, HeroData hero)
    {
        txtLv.text = level.ToString();
        // A level with no threshold counts as full, which keeps the indexing below in range.
        bool full = level >= _MaxLevel(hero) || level - 1 >= hero.experienceLevel.Count;
        labelExpFull.gameObject.SetActive(full);
        if (full)
        {
            barExp.value = 1f;
            return;
        }
        // For level 2 with thresholds [100, 300, 600] and exp 150: start is 100 and need is 200,
        // so the bar shows 0.25.
        int start = level == 1 ? 0 : hero.experienceLevel[level - 2];
        int need = hero.experienceLevel[level - 1] - start;
        // Equal thresholds give need 0, and the bar then shows full instead of dividing by zero.
        barExp.value = need > 0 ? Mathf.Clamp01((exp - start) / (float)need) : 1f;
    }
}
