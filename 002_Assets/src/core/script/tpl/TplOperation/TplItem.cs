/// <summary>
/// Empty serializable class with no fields or methods of its own.
/// </summary>
[System.Serializable]
public class TplItem
{
}
