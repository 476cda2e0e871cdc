/*
 * Init loads the templates once and listens for 64001 replies. Each reply entry becomes a HeroData
 * through UpdateData and replaces or joins mercenaries by tplID. Then unmercenaries is rebuilt
 * from the templates not owned, and UPDATE_HERO is dispatched. Lookups try owned heroes, then
 * unowned clones, then the raw templates. Clear drops the listener and empties the player data so
 * Init can run again. Teams are stored in PlayerPrefs as comma-joined ids, keyed by player, type
 * and an optional sub key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// The heroes: templates from Resources "TPL/AllHeroData", the player's heroes from the 64001 replies,
// teams saved in the player prefs.
public class HeroManager : IManager
{
    public const string UPDATE_HERO = "UPDATE_HERO";

    // the property ids the panels give them (EnchantingPanel, HeroDetailedInfoItem: strength 3 … energy_cost_dec 20)
    public enum OtherAddProperty
    {
        /// <summary>
        /// Only strength has an explicit value; each next member is one more, so dodge is 19. The
        /// values are the keys of GetHeroAllPropertyData.
        /// </summary>
        strength = 3, intelligence, agility, maxhealth, attack, magic, defense, anti_magic, phy_crit, magic_crit,
        hpspeed, mpspeed, phy_pen, magic_pen, vampire, cure, dodge, energy_cost_dec,
    }

    /// <summary>
    /// HP and MP pairs stored in usedHeroData and TreasureHeroData; this class only creates and
    /// clears those maps.
    /// </summary>
    public class UserHeroData
    {
        public int heroHp;
        public int heroMp;
        public int maxHp;
        public int maxMp;
    }

    // power a grade adds, by grade index
    public static readonly int[] GRADE_POWER = { 0, 20, 45, 75, 110, 150, 195, 245, 300, 360, 425, 495, 570, 650, 735 };
    // highest level of each skill position
    public static readonly int[] MAX_SKILL_LEVEL = { 90, 80, 70, 60 };
    // enchanting exp each enchanting level needs
    public static readonly int[] ENCH_BY_LV = { 0, 100, 250, 450, 700, 1000 };
    // first grade of each grade colour (white, green, blue, purple, orange)
    private static readonly int[] GRADE_COLOR_START = { 1, 2, 4, 7, 11 };

    private static HeroManager _instance = new HeroManager();
    public static HeroManager instance { get { return _instance; } }

    public List<HeroData> mercenaries = new List<HeroData>();
    public List<HeroData> unmercenaries = new List<HeroData>();
    public Dictionary<string, UserHeroData> usedHeroData = new Dictionary<string, UserHeroData>();
    public Dictionary<string, UserHeroData> TreasureHeroData = new Dictionary<string, UserHeroData>();
    public Dictionary<int, GuildMercenaryData> mercenaryData = new Dictionary<int, GuildMercenaryData>();
    public DotaBackground dotaBg;

    public List<int> allHeroIDs
    {
        // Builds a new list of every template id on each call, owned or not, in template order.
        get { return _templates.ConvertAll(h => h.tplID); }
    }

    /// <summary>
    /// Filled only in Init and never changed by replies, so every clone starts from the asset's
    /// values.
    /// </summary>
    private List<HeroData> _templates = new List<HeroData>();
    private bool _inited;

    private HeroManager() { }

    public void Init()
    {
        // Later calls do nothing until Clear resets the flag, so the listener is added once per
        // Init and Clear pair.
        if (_inited) return;
        _inited = true;
        var all = Resources.Load<AllHeroData>("TPL/AllHeroData");
        // A missing asset or hero array gives no templates; then template lookups fail and no hero
        // is unowned.
        _templates = all != null && all.heroes != null ? new List<HeroData>(all.heroes) : new List<HeroData>();
        dotaBg = Resources.Load<DotaBackground>("TPL/DotaBackground");
        // Any heroes already in mercenaries are left out of the unowned list.
        _ResetUnmercenaries();
        ProtocolManager.AddListener<PtAction<Update_heroDown[]>>(64001, _OnUpdateHero);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Update_heroDown[]>>(64001, _OnUpdateHero);
        // Templates and dotaBg are kept; the next Init reloads them.
        _inited = false;
        mercenaries = new List<HeroData>();
        unmercenaries = new List<HeroData>();
        usedHeroData = new Dictionary<string, UserHeroData>();
        TreasureHeroData = new Dictionary<string, UserHeroData>();
        mercenaryData = new Dictionary<int, GuildMercenaryData>();
    }

    public HeroData GetHeroByPetid(long id)
    {
        return mercenaries.Find(h => h.tplID == id);
    }

    public HeroData GetUnHeroByPetid(long id)
    {
        // The template fallback returns the shared template object itself, so changing it changes
        // every later clone.
        return unmercenaries.Find(h => h.tplID == id) ?? _templates.Find(h => h.tplID == id);
    }

    public HeroData GetAllHeroByPetid(long id)
    {
        // An owned hero wins over the unowned clone with the same id.
        return GetHeroByPetid(id) ?? GetUnHeroByPetid(id);
    }

    // a fresh hero of the template (level 1, its base star), own arrays so callers may change them
    public HeroData GetHeroDataClone(long tplID)
    {
        var template = _templates.Find(h => h.tplID == tplID);
        if (template == null) return null;
        // The loop below gives the clone its own copy of each public int[] field, so editing those
        // arrays leaves the template unchanged.
        var hero = template.Clone();
        foreach (var f in typeof(HeroData).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.FieldType == typeof(int[]) && f.GetValue(hero) != null) f.SetValue(hero, ((int[])f.GetValue(hero)).Clone());
        // A null list becomes empty.
        hero.experienceLevel = new List<int>(template.experienceLevel ?? new List<int>());
        // A fresh dynamic data is made only when the template has none; its star is at least 1, so
        // baseStar 0 gives 1 and 3 gives 3.
        if (hero.dynamicData == null)
            hero.dynamicData = new HeroDynamicData { tplID = (int)tplID, star = Math.Max(1, template.baseStar) };
        _BuildEquips(hero);
        // Runs after _BuildEquips, so it sees the hero's equips and skills.
        hero.ResetBaseData();
        return hero;
    }

    // a hero from the server's data (own or another player's); the reply's fields go to the dynamic data by name
    public HeroData UpdateData(Update_heroDown down)
    {
        if (down == null) return null;
        var dyn = new HeroDynamicData();
        // Copies each public reply field to the HeroDynamicData field of the same name. Unmatched
        // names and null values are skipped. Assignable types are set directly, and two different
        // primitive types are converted (a long 5 becomes an int 5). Other mismatches are skipped.
        // A value outside the target's range makes Convert.ChangeType throw.
        foreach (var f in down.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var to = typeof(HeroDynamicData).GetField(f.Name, BindingFlags.Public | BindingFlags.Instance);
            if (to == null) continue;
            var value = f.GetValue(down);
            if (value == null) continue;
            if (to.FieldType.IsAssignableFrom(f.FieldType)) to.SetValue(dyn, value);
            else if (to.FieldType.IsPrimitive && f.FieldType.IsPrimitive) to.SetValue(dyn, Convert.ChangeType(value, to.FieldType));
        }
        // Set after the loop, so it overrides anything the loop wrote to tplID.
        dyn.tplID = (int)down.pet_id;
        // An id with no template still gives a hero, with only tplID set.
        var hero = GetHeroDataClone(dyn.tplID) ?? new HeroData { tplID = dyn.tplID };
        hero.dynamicData = dyn;
        // Rebuilt because the clone built its equips and skills from the default dynamic data.
        _BuildEquips(hero);
        hero.ResetBaseData();
        // the exp gained within the current level (experienceLevel holds the exp each level ends at)
        int levelStart = dyn.level > 1 && hero.experienceLevel != null && hero.experienceLevel.Count >= dyn.level - 1 ? hero.experienceLevel[dyn.level - 2] : 0;
        // Clamped at 0 when exp is below the level's start.
        hero.experienceForShow = Math.Max(0, dyn.exp - levelStart);
        return hero;
    }

    public HeroTplItem GetHeroTplItem(int tplID)
    {
        var items = TPLManager.instance.heroTplItems;
        // Null for a missing table or no match.
        return items == null ? null : Array.Find(items, h => h.tplID == tplID);
    }

    public EquipTplItem GetEquipTpl(int id)
    {
        var items = TPLManager.instance.equipTplItems;
        return items == null ? null : Array.Find(items, e => e.id == id);
    }

    public SkillTplItem GetSkillTpl(int heroId, int position)
    {
        var items = TPLManager.instance.skillTplItems;
        // Needs both the hero and the position to match; positions start at 1.
        return items == null ? null : Array.Find(items, s => s.hero_id == heroId && s.positon == position);
    }

    public EquipData GetEquipData(int heroId, int pos)
    {
        var hero = GetAllHeroByPetid(heroId);
        // Null for an unknown hero, no equips, or a position outside 0 to equips.Length-1.
        if (hero == null || hero.equips == null || pos < 0 || pos >= hero.equips.Length) return null;
        return hero.equips[pos];
    }

    public int calcAddSkillLevel(EquipTplItem tpl)
    {
        // A null template adds no levels.
        return tpl == null ? 0 : tpl.addSkillLevel;
    }

    public int GetHeroGradeColor(int grade)
    {
        int color = 1;
        // Takes the last colour whose start the grade reaches. Grade 5 passes starts 1, 2 and 4,
        // so it is colour 3. A grade below 1 still gives colour 1.
        for (int i = 0; i < GRADE_COLOR_START.Length; i++)
            if (grade >= GRADE_COLOR_START[i]) color = i + 1;
        return color;
    }

    public string ShowGradeTxtByLevel(int grade)
    {
        // Grade 9 is colour 4, which starts at 7, so it shows "+2"; grade 7 shows nothing. A grade
        // below 1 gives a negative difference, which also shows nothing.
        int plus = grade - GRADE_COLOR_START[GetHeroGradeColor(grade) - 1];
        return plus > 0 ? "+" + plus : string.Empty;
    }

    public int GetStarLevelByBirthSoulStone(int birthSoulStone)
    {
        // Uses the first template whose birthSoulStone equals the argument; no match gives star 1.
        var template = _templates.Find(h => h.birthSoulStone == birthSoulStone);
        return template != null ? Math.Max(1, template.baseStar) : 1;
    }

    public Dictionary<int, AllProperty> GetHeroAllPropertyData(HeroData hero)
    {
        var dict = new Dictionary<int, AllProperty>();
        if (hero == null) return dict;
        // One entry for each of the 18 properties.
        foreach (OtherAddProperty p in Enum.GetValues(typeof(OtherAddProperty)))
        {
            int equips = 0;
            // Only equips whose dynamic data is enabled are summed. The hero part is the hero's
            // total minus that sum, so attack 500 with 120 from equips splits as 380 and 120.
            // skillProperty is always 0.
            if (hero.equips != null)
                foreach (var e in hero.equips)
                    if (e != null && e.dynamicData != null && e.dynamicData.isEnabled) equips += _EquipValue(e, p);
            // The display name is the text for "Hero_" plus the member name, such as
            // "Hero_attack".
            dict[(int)p] = new AllProperty { heroPropertyName = OTManager.Get("Hero_" + p), heroProperty = _HeroValue(hero, p) - equips, equipsProperty = equips, skillProperty = 0 };
        }
        return dict;
    }

    public List<int> GetTeamIDsFromPlayerPrefs(int type)
    {
        return GetTeamIDsFromPlayerPrefs(type, 0);
    }

    public List<int> GetTeamIDsFromPlayerPrefs(int type, int sub)
    {
        var list = new List<int>();
        // Nothing saved gives an empty list. Empty and unparsable entries are dropped, so "3,,x,7"
        // gives 3 and 7.
        string saved = PlayerPrefs.GetString(_TeamKey(type, sub), string.Empty);
        foreach (var s in saved.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int id;
            if (int.TryParse(s, out id)) list.Add(id);
        }
        return list;
    }

    public void SaveTeamIDsFromPlayerPrefs(int type, List<int> ids)
    {
        SaveTeamIDsFromPlayerPrefs(type, ids, 0);
    }

    public void SaveTeamIDsFromPlayerPrefs(int type, List<int> ids, int sub)
    {
        // Null saves an empty string, which reads back as an empty list.
        PlayerPrefs.SetString(_TeamKey(type, sub), ids == null ? string.Empty : string.Join(",", ids));
        // Writes the prefs to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    // the saved team, only heroes the player owns
    public List<int> GetTeamHeroIDs(int type)
    {
        // Keeps the saved order and drops unowned ids from the result, though they stay saved.
        return GetTeamIDsFromPlayerPrefs(type).FindAll(id => GetHeroByPetid(id) != null);
    }

    public List<int> GetTeamHeroIDs(Enum type)
    {
        // Uses the enum's numeric value as the team type.
        return GetTeamHeroIDs(Convert.ToInt32(type));
    }

    public List<HeroData> GetTeamHeroData(int type)
    {
        // No null entries, since GetTeamHeroIDs keeps only owned ids.
        return GetTeamHeroIDs(type).ConvertAll(id => GetHeroByPetid(id));
    }

    // the strongest own hero
    public HeroData GetNbHero()
    {
        HeroData best = null;
        // The strict comparison keeps the first of equal-power heroes; null when no hero is owned.
        foreach (var h in mercenaries)
            if (best == null || h.power > best.power) best = h;
        return best;
    }

    // an owned hero may advance or an unowned one may be called with the soul stones in the bag
    public bool CanOperate()
    {
        // Looks only at unowned heroes. One counts when the bag holds at least one goods with its
        // tplID and those plus the powerful soul stones reach its birthSoulStone. Needing 30 with
        // 10 own and 25 powerful gives true; with 0 own it is false whatever the powerful count.
        int powerful = ItemManager.instance.GetAllPowerfulSoulStoneNum();
        foreach (var h in unmercenaries)
        {
            int num = ItemManager.instance.GetGoodsNum(h.tplID);
            if (num > 0 && num + powerful >= h.birthSoulStone) return true;
        }
        return false;
    }

    // while the first-hero tutorial runs the tutorial hero is not listed among the own heroes
    public List<HeroData> SubHeroByToturial(List<HeroData> heroes)
    {
        int id = _GuideHeroId();
        // If no guide hero is found (id 0), or once the CALL_HERO tutorial is passed, nothing is
        // removed. The list is changed in place and also returned.
        if (id != 0 && !GuideModule.IsToturialPassed(ToturialType.CALL_HERO)) heroes.RemoveAll(h => h.tplID == id);
        return heroes;
    }

    // ... and is listed among the heroes to call
    public List<HeroData> AddHeroByToturial(List<HeroData> heroes)
    {
        int id = _GuideHeroId();
        // Added at most once, and only if the id resolves to a hero.
        if (id != 0 && !GuideModule.IsToturialPassed(ToturialType.CALL_HERO) && !heroes.Exists(h => h.tplID == id))
        {
            var hero = GetAllHeroByPetid(id);
            if (hero != null) heroes.Add(hero);
        }
        return heroes;
    }

    // the skin of a fight hero's display object (a summoned copy, the super stage): its hero data's skin
    public void SetHeroSkin(GameObject go, Hero hero)
    {
        if (hero != null) ChangeHeroSkin(go, hero.baseData);
    }

    public void ChangeHeroSkin(GameObject go, HeroData hero)
    {
        if (go == null || hero == null || hero.dynamicData == null) return;
        // Uses UseSkin as text when it is non-zero, otherwise tplID with "0" appended: tplID 105
        // with UseSkin 0 gives "1050".
        _ApplySkin(go, hero.dynamicData.UseSkin != 0 ? hero.dynamicData.UseSkin.ToString() : hero.tplID + "0");
    }

    private void _ApplySkin(GameObject go, string skin)
    {
        // Calls SetHeroSkin on every script of the GameObject; a missing receiver is not an error.
        go.SendMessage("SetHeroSkin", skin, SendMessageOptions.DontRequireReceiver);
    }

    private int _GuideHeroId()
    {
        var guide = TPLManager.instance.guideHeroIdTplItems;
        // The first guide row names a goods item, and that item's subtype is taken as the hero id;
        // a missing table, row or item gives 0.
        if (guide == null || guide.Length == 0 || guide[0] == null) return 0;
        var entity = ItemManager.instance.GetGoodsEntity(guide[0].id);
        return entity != null ? entity.subtype : 0;
    }

    // the six equipments and the skills of a hero: their ids per grade from the template, their state from the dynamic data
    private void _BuildEquips(HeroData hero)
    {
        // equipIDs is read in groups of EQUIP_COUNT: position i takes entries i, i+EQUIP_COUNT,
        // and so on. With six positions and 12 ids, position 0 gets entries 0 and 6, and position
        // 1 gets 1 and 7.
        hero.equips = new EquipData[HeroDynamicData.EQUIP_COUNT];
        for (int i = 0; i < hero.equips.Length; i++)
        {
            hero.equips[i] = new EquipData(hero.type);
            if (hero.equipIDs != null)
                for (int j = i; j < hero.equipIDs.Count; j += HeroDynamicData.EQUIP_COUNT) hero.equips[i].baseEquipID.Add(hero.equipIDs[j]);
        }
        // Each equip dynamic data goes to the equip at its positionIndex. This needs
        // hero.dynamicData to be non-null, which GetHeroDataClone and UpdateData both make sure of
        // first.
        hero.dynamicData.BuildEquipDynamicData(hero).ForEach(de => hero.equips[de.positionIndex].dynamicData = de);
        // the four skills, at the positions of the skill table (1 to 4) and the levels of the dynamic data
        hero.skills = new List<SkillData>();
        // Stops at the first position with no skill template, so a gap at position 2 leaves only
        // skill 1. Position 1 reads skillLvs[0].
        for (int i = 0; i < HeroDynamicData.SKILL_COUNT && GetSkillTpl(hero.tplID, i + 1) != null; i++)
            hero.skills.Add(new SkillData { dynamicData = new SkillDynamicData { heroID = hero.tplID, position = i + 1, level = hero.dynamicData.skillLvs[i] } });
    }

    private string _TeamKey(int type, int sub)
    {
        // Player 42, type 3, sub 0 gives "team_42_3"; sub 2 gives "team_42_3_2".
        return "team_" + PlayerManager.instance.playerId + "_" + type + (sub != 0 ? "_" + sub : string.Empty);
    }

    private void _ResetUnmercenaries()
    {
        // a hero not owned has no dynamic data (its screens tell it so: soul stones to call it, its detail not opened)
        unmercenaries = _templates.FindAll(t => !mercenaries.Exists(h => h.tplID == t.tplID)).ConvertAll(t => { var h = GetHeroDataClone(t.tplID); h.dynamicData = null; return h; });
    }

    private void _OnUpdateHero(int errCode, Update_heroDown[] down = null)
    {
        if (errCode != 0 || down == null) return;
        foreach (var d in down)
        {
            var hero = UpdateData(d);
            if (hero == null) continue;
            // Heroes from these replies belong to the player, so the owner is set to the player
            // id.
            hero.dynamicData.ownerID = PlayerManager.instance.playerId;
            // Replaces by tplID or appends, so mercenaries keeps one entry per tplID.
            int i = mercenaries.FindIndex(h => h.tplID == hero.tplID);
            if (i >= 0) mercenaries[i] = hero;
            else mercenaries.Add(hero);
        }
        // unmercenaries is rebuilt before UPDATE_HERO is dispatched, so listeners see both lists
        // up to date.
        _ResetUnmercenaries();
        EventManager.instance.DispatchEvent(this, UPDATE_HERO);
    }

    private static int _HeroValue(HeroData h, OtherAddProperty p)
    {
        switch (p)
        {
            case OtherAddProperty.strength: return h.strength;
            case OtherAddProperty.intelligence: return h.intelligence;
            case OtherAddProperty.agility: return h.agility;
            case OtherAddProperty.maxhealth: return h.maxHealth;
            case OtherAddProperty.attack: return h.attack;
            case OtherAddProperty.magic: return h.magic;
            case OtherAddProperty.defense: return h.defense;
            case OtherAddProperty.anti_magic: return h.antiMagic;
            case OtherAddProperty.phy_crit: return h.phyCrit;
            case OtherAddProperty.magic_crit: return h.magicCrit;
            case OtherAddProperty.hpspeed: return h.hpSpeed;
            case OtherAddProperty.mpspeed: return h.mpSpeed;
            case OtherAddProperty.phy_pen: return h.phyPen;
            case OtherAddProperty.magic_pen: return h.magicPen;
            case OtherAddProperty.vampire: return h.vampire;
            case OtherAddProperty.cure: return h.cure;
            case OtherAddProperty.dodge: return h.dodge;
            // The default case is energy_cost_dec.
            default: return h.energyCostDec;
        }
    }

    private static int _EquipValue(EquipData e, OtherAddProperty p)
    {
        switch (p)
        {
            case OtherAddProperty.strength: return e.strength;
            case OtherAddProperty.intelligence: return e.intelligence;
            case OtherAddProperty.agility: return e.agility;
            case OtherAddProperty.maxhealth: return e.maxHealth;
            case OtherAddProperty.attack: return e.attack;
            case OtherAddProperty.magic: return e.magic;
            case OtherAddProperty.defense: return e.defense;
            case OtherAddProperty.anti_magic: return e.antiMagic;
            case OtherAddProperty.phy_crit: return e.phyCrit;
            case OtherAddProperty.magic_crit: return e.magicCrit;
            case OtherAddProperty.hpspeed: return e.hpSpeed;
            case OtherAddProperty.mpspeed: return e.mpSpeed;
            case OtherAddProperty.phy_pen: return e.phyPen;
            case OtherAddProperty.magic_pen: return e.magicPen;
            case OtherAddProperty.vampire: return e.vampire;
            // cure, dodge and energy_cost_dec give 0 here, so all of their value counts as the
            // hero's own in GetHeroAllPropertyData.
            default: return 0;
        }
    }
}
