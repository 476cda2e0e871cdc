/// <summary>
/// Five activity kinds with explicit values one to five; zero is unnamed.
/// </summary>
public enum ActivityType
{
    Caverns = 1,
    Curse = 2,
    Ragnarok = 3,
    Galaxyroad = 4,
    Valkyrie = 5,
}
