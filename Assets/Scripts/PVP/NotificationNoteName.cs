// PVP notification names under the spelling PVPCmd uses
public static class NotificationNoteName
{
    /// <summary>
    /// Same string as PVPNote.PVP_RECHARGE, so both spellings reach the same listeners.
    /// </summary>
    public const string PVP_TIME_RECHARGE = PVPNote.PVP_RECHARGE;
}
