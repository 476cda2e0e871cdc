// team kinds, MutualFormation.type / FormationProxy.type (byte); 1 = copy team, 14 = team copy
public static class FormationType
{
    public const byte kPVP = 2;
    public const byte Guild = 3;
    public const byte MineGuild = 4;
    public const byte Activity = 5;
    public const byte Treasure = 6;
    public const byte Interact = 7;
    public const byte Expedition = 8;
    public const byte InteractStage = 9;
    public const byte Online = 10;
    public const byte Activity3v3 = 11;
    public const byte TowerDefenceAvail = 12;
    public const byte GuildAttack = 13;
    public const byte TreasureFight = 15;
}
