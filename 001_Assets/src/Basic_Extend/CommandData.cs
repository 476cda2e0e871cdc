/// <summary>
/// Pairs an integer code with an untyped payload object; both fields are public and can be changed.
/// </summary>
public class CommandData
{
    public int code;
    public object data;
    public CommandData(int code, object data)
    {
        this.code = code;
        this.data = data;
    }
}
