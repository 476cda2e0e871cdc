/// <summary>
/// Immunity kinds 0 to 3; PHYSICAL and MAGIC alias Phy and Magic.
/// </summary>
public enum ImunityType
{
    None = 0,
    Phy = 1,
    Magic = 2,
    NoDuration = 3,

    PHYSICAL = Phy,
    MAGIC = Magic,
}
