/// <summary>
/// The PVP team kind, the same byte as FormationType.kPVP.
/// </summary>
public static class TeamKind
{
    public const byte PVP = FormationType.kPVP;
}
