/// <summary>
/// Server modes; only TEST, value 1, is defined.
/// </summary>
public enum SERVER_MODE
{
    TEST = 1,
}
