/*
 * Plain class, not a ScriptableObject, describing the platform setup: SDK channel, version type,
 * language, jailbreak flag, server addresses and ports, pay callback URLs, version strings, a game
 * key and extra key/value pairs.
 */
using System;
using SDK;

public class PlatformData {
    public PlatformDataEnum id;
    public SDKChannelLabel channelLabel;
    public VersionType versionType;
    public Language language;
    public bool isJailbreak;
    public string ip;
    public string defaultIp;
    public int port;
    public int bindPort;
    public string host;
    public string payCallbackUrl;
    public string payCallbackUrlSandBox;
    public string version;
    public string bundleVersion;
    public string platform_gameKey;
    public PlatformDataOther[] other;
    /// <summary>
    /// Holds SDKPlatform.zalmerio until something assigns another value.
    /// </summary>
    public SDKPlatform platform = SDKPlatform.zalmerio;
}

[Serializable]
public class PlatformDataOther {
    public string key;
    public string value;
}
