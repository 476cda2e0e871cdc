/// <summary>
/// Hero stages 0 to 4; FIRST and SECOND alias NEARMODE and FARMODE.
/// </summary>
public enum Herostage
{
    Normal = 0,
    Level1 = 1,
    SUPERSTAGE = 2,
    NEARMODE = 3,
    FARMODE = 4,

    FIRST = NEARMODE,
    SECOND = FARMODE,
}
