/// <summary>
/// Two pick-up kinds valued 1 and 2; zero has no name.
/// </summary>
public enum PickUpType
{
    Gold = 1,
    Goods = 2,
}
