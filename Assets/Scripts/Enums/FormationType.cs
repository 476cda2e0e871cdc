// team kinds, MutualFormation.type / FormationProxy.type (byte), as the callers pass them:
// 1 copy team, 2 PVP, 3 expedition, 6 guild fight (EnemyPlayerInfo), 12 treasure mine, 13 treasure defence, 14 team copy, 100 activity (id = activity type)
public static class FormationType
{
    public const byte kPVP = 2;
    public const byte Expedition = 3;
    public const byte MineGuild = 4;
    public const byte Guild = 6;
    // the PVP team: FormationProxy lists every hero for it and sends it to the server (64004, which PVPProxy listens to)
    public const byte Interact = kPVP;
    // the copy team: FormationProxy lists every hero for it and keeps its mercenary (HeroManager.mercenaryData[1], read by EnterCopyFightCmd)
    public const byte InteractStage = 1;
    // the team copy's team (BookProxy passes 14): FormationProxy lists every hero for it
    public const byte Online = 14;
    // the plunder team (TreasureDefTeamPanel passes 13): FormationProxy lists heroes of the treasure level for it and
    // keeps its mercenary (HeroManager.mercenaryData[13], read by EnterTreasureCmd)
    public const byte Activity3v3 = TreasureFight;
    public const byte Treasure = 12;
    public const byte TreasureFight = 13;
    public const byte GuildAttack = 15;
    public const byte TowerDefenceAvail = 16;
    public const byte Activity = 100;
}
