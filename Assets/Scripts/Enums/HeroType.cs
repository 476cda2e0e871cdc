/// <summary>
/// Three hero attributes valued 1 to 3; every other member is an alias with the same value, so
/// aliases compare equal.
/// </summary>
public enum HeroType
{
    Strength = 1,
    Agility = 2,
    Intelligence = 3,

    STRENGTH = Strength, STR = Strength, str = Strength, WARRIERS = Strength,
    AGILITY = Agility, AGI = Agility, agi = Agility, Agile = Agility, RANGED = Agility,
    INTELLIGENCE = Intelligence, INT = Intelligence, inte = Intelligence, MAGIC = Intelligence,
}
