/// <summary>
/// Two camera states; the zero default is LookAtHero.
/// </summary>
public enum CameraState
{
    LookAtHero = 0,
    MissQte = 1,
}
