/*
 * Holds a hero's per-player progress and equipment grades, and turns its 1-based grade, star and
 * level into the 0-based indices HeroData.ResetBaseData reads. It also builds the six equipment
 * records for a hero, converts a turn-enemy template into this form, and clones itself with its
 * own int arrays.
 */
using System.Collections.Generic;

// the per-player state of a hero; public fields in this order are the replay (MatchData) format
public class HeroDynamicData
{
    public class OtherDotaData
    {
        public int hp;
        public int maxHp;
        public int mp;
        public int teamID;
        public int hurtOther;
    }

    public class ChangeDotaData
    {
        public int energy;
    }

    public class HeroSkin
    {
        public int skinID;
        public long expire_time;
    }

    public const int SKILL_COUNT = 4;
    public const int EQUIP_COUNT = 6;

    public short id;
    public int tplID;
    public long ownerID;
    /// <summary>
    /// Grade, star and level start at 1 so the index properties start at 0.
    /// </summary>
    public int grade = 1;
    public int star = 1;
    public int level = 1;
    public int exp;
    public int[] skillLvs = new int[SKILL_COUNT];
    public int[] equipGrades = new int[EQUIP_COUNT];
    public int[] equipEnchs = new int[EQUIP_COUNT];
    public int UseSkin;
    public HeroSkin[] HasSkins = new HeroSkin[0];
    public bool isBoss;
    public int turnEnemyId;
    public TurnEnemyTplItem addData = new TurnEnemyTplItem();
    public OtherDotaData other;
    public ChangeDotaData changeProperty;

    /// <summary>
    /// Clamped at 0: grade 0 or below reads as index 0, and grade 3 reads as index 2.
    /// </summary>
    public int gradeIndex { get { return grade - 1 < 0 ? 0 : grade - 1; } }
    public int starIndex { get { return star - 1 < 0 ? 0 : star - 1; } }
    public int levelIndex { get { return level - 1 < 0 ? 0 : level - 1; } }

    /// <summary>
    /// Gives six entries at positions 1 to 6. Each keeps the template ids of the hero's equipment
    /// in the same slot, or 0 if there is none, and takes grade and enchant experience from this
    /// object's arrays, which must hold at least six values.
    /// </summary>
    public List<EquipDynamicData> BuildEquipDynamicData(HeroData hero)
    {
        List<EquipDynamicData> list = new List<EquipDynamicData>();
        for (int i = 0; i < EQUIP_COUNT; i++)
        {
            EquipDynamicData old = hero != null && hero.equips != null && i < hero.equips.Length && hero.equips[i] != null ? hero.equips[i].dynamicData : null;
            list.Add(new EquipDynamicData()
            {
                hero = hero,
                tplID = old != null ? old.tplID : 0,
                nextTplID = old != null ? old.nextTplID : 0,
                grade = equipGrades[i],
                enchantExp = equipEnchs[i],
                position = i + 1,
            });
        }
        return list;
    }

    public static HeroDynamicData FromTurnEnemy(TurnEnemyTplItem enemy)
    {
        HeroDynamicData data = new HeroDynamicData()
        {
            tplID = enemy.hero_id,
            star = enemy.star,
            grade = enemy.grade,
            level = enemy.level,
            isBoss = enemy.isBoss != 0,
            turnEnemyId = enemy.turn_hero_id,
            addData = enemy,
        };
        // At most four skill levels are copied. Extra values are ignored, and missing ones stay 0.
        List<int> lvs = TplParse.Ints(enemy.skillLvs);
        for (int i = 0; i < lvs.Count && i < SKILL_COUNT; i++)
            data.skillLvs[i] = lvs[i];
        return data;
    }

    /// <summary>
    /// The three int arrays are copied, while HasSkins, addData, other and changeProperty stay
    /// shared with the original.
    /// </summary>
    public HeroDynamicData Clone()
    {
        HeroDynamicData c = (HeroDynamicData)MemberwiseClone();
        c.skillLvs = (int[])skillLvs.Clone();
        c.equipGrades = (int[])equipGrades.Clone();
        c.equipEnchs = (int[])equipEnchs.Clone();
        return c;
    }
}
