/// <summary>
/// 智力型英雄
/// </summary>
public class IntelligenceHero : Hero
{
    /// <summary>
    /// 英雄类型
    /// </summary>
    public override HeroType type
    {
        get { return HeroType.Intelligence; }
    }

    /// <summary>
    /// 顯示的最大生命值
    /// </summary>
    public override int maxHealth
    {
        // Every 1 point of strengthex adds 18, so 10 points add 180.
        get { return base.maxHealth + strengthex * 18; }
    }

    /// <summary>
    /// 基础攻击力
    /// </summary>
    public override int baseAttack
    {
        // The total is truncated after adding base. With intelligenceex 10 and agilityex 3, the
        // added part is 11.2.
        get { return (int)(base.baseAttack + intelligenceex * 1 + agilityex * 0.4f); }
    }

    /// <summary>
    /// 基礎魔法攻擊
    /// </summary>
    public override int baseMagic
    {
        get { return (int)(base.baseMagic + intelligenceex * 2.4f); }
    }

    /// <summary>
    /// 基礎魔法護盾計算公式＝魔法護盾+智力*1/10
    /// </summary>
    public override int baseAntiMagic
    {
        get { return (int)(base.baseAntiMagic + intelligenceex * 0.1f); }
    }

    /// <summary>
    /// 基本防御
    /// </summary>
    public override int baseDefense
    {
        // Integer division: agilityex 13 adds 0, 14 adds 1. strengthex 7 adds 1.
        get { return base.baseDefense + agilityex / 14 + strengthex / 7; }
    }

    /// <summary>
    /// 物理暴擊
    /// </summary>
    public override int basePhyCrit
    {
        get { return (int)(base.basePhyCrit + agilityex * 0.4f); }
    }
}
