// PVP notification names under the spelling PVPPanel uses
public static class Anotation
{
    /// <summary>
    /// Both names hold PVPNote's strings, so a listener under either name receives the same
    /// notification.
    /// </summary>
    public const string UPADAE_PVP_PANEL = PVPNote.UPADAE_PVP_PANEL_INFO;
    public const string PVP_TIME_RECHARGE = PVPNote.PVP_RECHARGE;
}
