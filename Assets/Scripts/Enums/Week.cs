/// <summary>
/// Days of the week numbered from one, Monday first through Sunday seven.
/// </summary>
public enum Week
{
    Monday = 1,
    Tuesday = 2,
    Wednesday = 3,
    Thursday = 4,
    Friday = 5,
    Saturday = 6,
    Sunday = 7,
}
