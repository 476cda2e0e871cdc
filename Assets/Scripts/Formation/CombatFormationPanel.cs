// The kinds of team (FormationProxy.type) that the formation's hero items treat apart.
public static class CombatFormationPanel
{
    // heroes keep the hp/mp they had after earlier fights (HeroManager.usedHeroData, written by the expedition)
    public const byte FT_PVP = FormationType.Expedition;
    // the heroes sent to the treasure mines (TreasureManager.mineHerosList); busy heroes cannot join
    public const byte FT_TREASURE = FormationType.Treasure;
    // the plunder team (TreasureDefTeamPanel's team type 13): heroes keep their hp (HeroManager.TreasureHeroData)
    public const byte FT_MINE = 13;
}
