using Helper.Config;
using Basic.Managers;

// The client's version and the bundles it still has to load. Every bundle ships in the app (Resources), so the
// version is the settings' one and no bundle is left to load.
public class VersionManager
{
    public VersionConfig version;
    public VersionBundle[] shouldLoadBundles = new VersionBundle[0];

    public VersionManager()
    {
        version = new VersionConfig();
        version.version = string.IsNullOrEmpty(GameConfig.VERSION) ? "1" : GameConfig.VERSION;
        version.language = GameConfig.LANGUAGE.ToString();
        version.other = new OtherData[0];
    }
}
