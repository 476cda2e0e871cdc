/// <summary>
/// Star sprite states valued 0 to 2; the default value is Active.
/// </summary>
public enum StarSpriteState
{
    Active = 0,
    ToDeath = 1,
    Death = 2,
}
