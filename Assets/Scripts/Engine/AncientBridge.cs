using System.Reflection;

// The bridge of the old protocol layer. Every command of this client is a [Cmd] class that
// ProtocolManager.Init registers, so there is nothing left for it to bridge.
public class AncientBridge
{
    private static AncientBridge _instance;
    public static AncientBridge instance
    {
        get
        {
            if (_instance == null) _instance = new AncientBridge();
            return _instance;
        }
    }

    public void Init(Assembly assembly)
    {
    }
}
