/// <summary>
/// Moments at which something can appear, values 0 to 6; the default is the fight start.
/// </summary>
public enum AppearTime
{
    APPEAR_TIME_FIGHT_START = 0,
    joinInFirstBattle = 1,
    joinInSecondBattle = 2,
    joinInThirdBattle = 3,
    APPEAR_TIME_TOTURIAL_GOON_1 = 4,
    APPEAR_TIME_TOTURIAL_GOON_2 = 5,
    DOTA_GAMEOVER = 6,
}
