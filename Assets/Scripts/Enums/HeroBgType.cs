/// <summary>
/// An enum with no members; only casts can give it a value.
/// </summary>
public enum HeroBgType
{
}
