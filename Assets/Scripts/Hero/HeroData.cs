/*
 * Holds a hero's template tables, indexed by grade or by star, alongside its per-player
 * dynamicData. ResetBaseData reads both to work out the current stat fields. The template
 * constructor copies a HeroManager template field by field. The equipment helpers sum values over
 * every item in equips, and Clone copies the hero with its own dynamicData.
 */
using System.Collections.Generic;

namespace NetProtocol
{
    // a hero: its template values per grade/star and its dynamic data; HeroManager fills the template part
    public class HeroData
    {
        public enum PorpertyType
        {
            CRITQUOTIETY = 1,
            BLOCKQUOTIETY = 2,
            ADD_SKILL_LEVEL = 21,
            ADD_HITRATE = 22,
            ADD_DEFENSE = 23,
            RIDE_TIME = 24,
        }

        public int tplID;
        public string name;
        public string desc;
        public string icon;
        public string heroAtlas;
        public string defaultHeroAtlas;
        public HeroType type;
        public int queue;
        public int baseStar;
        public int birthSoulStone;
        public int soulStoneTplID;
        public string faceBookHeroDes;
        public string faceBookHeroPicUrl;
        public int power;
        public int lowestHp;
        public float moveDistance;
        public int baseSuperActionDistance;
        public int experienceForShow;
        public List<int> experienceLevel = new List<int>();
        public List<int> needSoulStone = new List<int>();
        public List<SkillData> skills = new List<SkillData>();
        public EquipData[] equips = new EquipData[0];
        // equipment template ids, six (one per position) for each grade, grade after grade
        public List<int> equipIDs = new List<int>();
        public HeroDynamicData dynamicData;

        // by grade index
        public int[] baseStrength = new int[0];
        public int[] baseIntelligence = new int[0];
        public int[] baseAgility = new int[0];
        public int[] baseMaxHealth = new int[0];
        public int[] baseMaxEnergy = new int[0];
        public int[] baseAttack = new int[0];
        public int[] baseMagic = new int[0];
        public int[] baseDefense = new int[0];
        public int[] baseAntiMagic = new int[0];
        public int[] basePhyCrit = new int[0];
        public int[] baseMagicCrit = new int[0];
        public int[] baseDodge = new int[0];
        public int[] basePhyPen = new int[0];
        public int[] baseMagicPen = new int[0];
        public int[] baseVampire = new int[0];
        public int[] baseCure = new int[0];
        public int[] baseAttackSpeed = new int[0];
        public int[] baseEnergyCostDec = new int[0];
        public int[] baseMoveSpeed = new int[0];
        public int[] baseHpSpeed = new int[0];
        public int[] baseMpSpeed = new int[0];
        public int[] baseAttackDistance = new int[0];
        // by star index, tenths per level
        public int[] strengthGrowup = new int[0];
        public int[] intelligenceGrowup = new int[0];
        public int[] agilityGrowup = new int[0];

        // current values, computed by ResetBaseData from the tables and dynamicData
        public int strength;
        public int intelligence;
        public int agility;
        public int maxHealth;
        public int maxEnergy;
        public int attack;
        public int magic;
        public int defense;
        public int antiMagic;
        public int phyCrit;
        public int magicCrit;
        public int dodge;
        public int phyPen;
        public int magicPen;
        public int vampire;
        public int cure;
        public int attackSpeed;
        public int energyCostDec;
        public int moveSpeed;
        public int hpSpeed;
        public int mpSpeed;
        public int attackDistance;

        public HeroData()
        {
        }

        // a hero of the given template, as HeroManager holds it (GuildMercenaryData builds on this)
        public HeroData(int tplID)
        {
            this.tplID = tplID;
            // Without a HeroManager or a template for tplID, only tplID is set and every other
            // field keeps its initializer.
            HeroData tpl = HeroManager.instance != null ? HeroManager.instance.GetHeroDataClone(tplID) : null;
            if (tpl == null)
                return;
            // Every instance field, public or private, is assigned from the instance
            // GetHeroDataClone returned, including tplID and dynamicData. Reference fields end up
            // pointing at the same objects as that instance.
            foreach (System.Reflection.FieldInfo f in typeof(HeroData).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                f.SetValue(this, f.GetValue(tpl));
        }

        /// <summary>
        /// Reads a table entry with the index clamped to the table. A null or empty table gives 0,
        /// a negative index reads the first entry, and an index past the end reads the last. For
        /// [5, 8], index 4 gives 8 and index -1 gives 5.
        /// </summary>
        static int _At(int[] values, int index)
        {
            if (values == null || values.Length == 0)
                return 0;
            if (index < 0)
                index = 0;
            return values[index < values.Length ? index : values.Length - 1];
        }

        /// <summary>
        /// Must run after the tables and dynamicData are set; with no dynamicData it uses index 0
        /// for grade, star and level. Strength, intelligence and agility come first because the
        /// later stats read them.
        /// </summary>
        public void ResetBaseData()
        {
            int g = dynamicData != null ? dynamicData.gradeIndex : 0;
            int s = dynamicData != null ? dynamicData.starIndex : 0;
            int l = dynamicData != null ? dynamicData.levelIndex : 0;
            // Growth is in tenths and is multiplied before dividing. Growth 25 at level 11 (l =
            // 10) adds 250 / 10 = 25, while at level 4 (l = 3) it adds 75 / 10 = 7, dropping the
            // remainder.
            strength = _At(baseStrength, g) + _At(strengthGrowup, s) * l / 10;
            intelligence = _At(baseIntelligence, g) + _At(intelligenceGrowup, s) * l / 10;
            agility = _At(baseAgility, g) + _At(agilityGrowup, s) * l / 10;
            // Each strength point adds 18 health, so strength 40 over a base of 500 gives 1220.
            maxHealth = _At(baseMaxHealth, g) + strength * 18;
            maxEnergy = _At(baseMaxEnergy, g);
            // Strength and intelligence heroes add their main attribute to attack in full. Agility
            // heroes instead weight agility by 1.4 rather than 0.4, and any other type adds
            // neither. The float result is truncated by the cast.
            int main = type == HeroType.Strength ? strength : type == HeroType.Intelligence ? intelligence : 0;
            attack = (int)(_At(baseAttack, g) + main + agility * (type == HeroType.Agility ? 1.4f : 0.4f));
            magic = (int)(_At(baseMagic, g) + intelligence * 2.4f);
            // This uses integer division: agility 30 gives 2 and strength 40 gives 5, so defense
            // is base + 7.
            defense = _At(baseDefense, g) + agility / 14 + strength / 7;
            antiMagic = (int)(_At(baseAntiMagic, g) + intelligence * 0.1f);
            phyCrit = (int)(_At(basePhyCrit, g) + agility * 0.4f);
            magicCrit = _At(baseMagicCrit, g);
            dodge = _At(baseDodge, g);
            phyPen = _At(basePhyPen, g);
            magicPen = _At(baseMagicPen, g);
            vampire = _At(baseVampire, g);
            cure = _At(baseCure, g);
            attackSpeed = _At(baseAttackSpeed, g);
            energyCostDec = _At(baseEnergyCostDec, g);
            moveSpeed = _At(baseMoveSpeed, g);
            hpSpeed = _At(baseHpSpeed, g);
            mpSpeed = _At(baseMpSpeed, g);
            attackDistance = _At(baseAttackDistance, g);
        }

        public int addSkillLevel()
        {
            int v = 0;
            // These sums walk every slot of equips, so each slot must hold an EquipData. The
            // default empty array gives 0.
            foreach (EquipData e in equips)
                v += e.addSkillLevel;
            return v;
        }

        public int addHitRate()
        {
            int v = 0;
            // Each item's hit rate is cut to an integer before it is added, so two items of 0.6
            // add 0.
            foreach (EquipData e in equips)
                v += (int)e.equipHitrate;
            return v;
        }

        public float addSilenceDefend()
        {
            float v = 0;
            foreach (EquipData e in equips)
                v += e.silenceDefend;
            return v;
        }

        public float desTime()
        {
            float v = 0;
            foreach (EquipData e in equips)
                v += e.desTimer;
            return v;
        }

        /// <summary>
        /// A shallow copy except for dynamicData, which gets its own Clone. The stat tables, lists
        /// and equips stay shared with the original, so changing an array element in one shows in
        /// the other.
        /// </summary>
        public HeroData Clone()
        {
            HeroData c = (HeroData)MemberwiseClone();
            if (dynamicData != null)
                c.dynamicData = dynamicData.Clone();
            return c;
        }
    }
}
