namespace Basic.Managers
{
    // What JZLocalize needs of the text table.
    public interface IOTManager
    {
        string GetOT(string key);
    }
}
