/*
 * Reads the JSON settings once into static fields and one instance, before any of them is first
 * used. The static constructor and the instance getter both call _Load, which does nothing once
 * _instance is set. Every key goes through a typed reader built on _Has, so a missing file, a
 * missing key, a JSON null or a value of the wrong kind all leave that setting at its fallback.
 * The statics are read first, and platformData is then built from them.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Basic.Managers
{
    // The client's settings, read once from the settings file Resources "Config/GameConfig"
    // (Assets/Resources/Config/GameConfig.json): server address and port, web host, language, platform and the
    // account the sign-in stand-in logs in with, version and display constants. Nothing else holds an address.
    public class GameConfig
    {
        /// <summary>
        /// A Resources path, so it has no file extension.
        /// </summary>
        public const string SETTINGS = "Config/GameConfig";

        // Platform ids some screens compare GameConfig.PLATFORM with.
        public const SDKPlatform TYPE_FACEBOOK = SDKPlatform.Facebook;

        /// <summary>
        /// Constants that screens compare PLATFORM with.
        /// </summary>
        public static class OTPlatform
        {
            public const SDKPlatform AppStore = SDKPlatform.LORVARA_Facebook_AppStore;
        }

        public static class PlatformType
        {
            public const SDKPlatform FACEBOOK = SDKPlatform.Facebook;
        }

        private static GameConfig _instance;

        public static GameConfig instance
        {
            get
            {
                if (_instance == null) _Load();
                return _instance;
            }
        }

        /// <summary>
        /// Filled by _Load, each from the JSON key named beside its assignment.
        /// </summary>
        public static string IP;
        public static int PORT;
        public static int BINDPORT;
        public static string HOST;
        public static Language LANGUAGE;
        public static SDKPlatform PLATFORM;
        public static string PLATFORMACCOUNT;
        public static string TOKEN;
        public static long PLATFORM_GAMEID;
        public static string PLATFORM_GAMEID_OUT;
        public static string PLATFORM_GAMEKEY;
        public static int FACEBOOKID;
        public static SDKChannelLabel CHANNEL_LABEL;
        public static string CHANELID;
        public static int LOGINWAY;
        public static string VERSION;
        public static string BUNDLE_VERSION;
        public static VersionType VERSION_TYPE;
        public static bool ISSIMULATOR;
        public static bool isRelease;
        public static bool USE_RESOURCES;
        public static int FRAME_RATE;
        public static Vector2 UISIZE;
        public static float BATTLE_WIDTH;
        public static string PAYCALLBACKURL;
        public static string PAYCALLBACKURLSANDBOX;

        /// <summary>
        /// These are reached only through instance, unlike the static settings above.
        /// </summary>
        public float touchClickMindis;
        public float touchDragMindis;
        public bool hasWemeSDK;
        public bool hasToturial;
        public PlatformDataEnum platformId;
        public PlatformData platformData;
        public List<PlatformDataOther> other = new List<PlatformDataOther>();

        /// <summary>
        /// This runs before any static member is first touched, so the statics are never read
        /// before they are loaded.
        /// </summary>
        static GameConfig()
        {
            _Load();
        }

        private static void _Load()
        {
            if (_instance != null) return;
            _instance = new GameConfig();
            TextAsset file = UnityEngine.Resources.Load<TextAsset>(SETTINGS);
            // A default element has kind Undefined, so when the file is missing _Has fails for
            // every key and every setting takes its fallback.
            JsonElement root = default(JsonElement);
            if (file == null)
                Debug.LogError("GameConfig: settings file Resources " + SETTINGS + " is missing");
            else
                root = JsonDocument.Parse(file.text).RootElement.Clone();

            IP = _String(root, "ip", "");
            PORT = (int)_Int(root, "port", 0);
            BINDPORT = (int)_Int(root, "bindPort", 0);
            HOST = _String(root, "host", "");
            LANGUAGE = _Enum(root, "language", Language.EN_US);
            PLATFORM = _Enum(root, "platform", SDKPlatform.Guest);
            PLATFORMACCOUNT = _String(root, "account", "");
            TOKEN = _String(root, "token", "");
            PLATFORM_GAMEID = _Int(root, "platformGameId", 0);
            PLATFORM_GAMEID_OUT = _String(root, "platformGameIdOut", "");
            PLATFORM_GAMEKEY = _String(root, "platformGameKey", "");
            FACEBOOKID = (int)_Int(root, "facebookId", 0);
            CHANNEL_LABEL = _Enum(root, "channelLabel", default(SDKChannelLabel));
            CHANELID = _String(root, "channelId", "");
            // When the key is absent, the login way is 1.
            LOGINWAY = (int)_Int(root, "loginWay", 1);
            VERSION = _String(root, "version", "");
            BUNDLE_VERSION = _String(root, "bundleVersion", "");
            VERSION_TYPE = _Enum(root, "versionType", default(VersionType));
            ISSIMULATOR = _Bool(root, "isSimulator", false);
            isRelease = _Bool(root, "isRelease", true);
            USE_RESOURCES = _Bool(root, "useResources", true);
            FRAME_RATE = (int)_Int(root, "frameRate", 30);
            // Without the keys, the UI size is 1136 x 640.
            UISIZE = new Vector2(_Float(root, "uiWidth", 1136), _Float(root, "uiHeight", 640));
            BATTLE_WIDTH = _Float(root, "battleWidth", 1136);
            PAYCALLBACKURL = _String(root, "payCallbackUrl", "");
            PAYCALLBACKURLSANDBOX = _String(root, "payCallbackUrlSandBox", "");

            _instance.touchClickMindis = _Float(root, "touchClickMindis", 40);
            _instance.touchDragMindis = _Float(root, "touchDragMindis", 40);
            _instance.hasWemeSDK = _Bool(root, "hasWemeSDK", false);
            _instance.hasToturial = _Bool(root, "hasToturial", true);
            // Copies the values already loaded, so it must come after the static reads; defaultIp
            // starts equal to ip.
            _instance.platformData = new PlatformData
            {
                language = LANGUAGE,
                channelLabel = CHANNEL_LABEL,
                versionType = VERSION_TYPE,
                ip = IP,
                defaultIp = IP,
                port = PORT,
                bindPort = BINDPORT,
                host = HOST,
                payCallbackUrl = PAYCALLBACKURL,
                payCallbackUrlSandBox = PAYCALLBACKURLSANDBOX,
                version = VERSION,
                bundleVersion = BUNDLE_VERSION,
                platform_gameKey = PLATFORM_GAMEKEY,
                other = new PlatformDataOther[0],
                platform = PLATFORM,
            };
        }

        private static bool _Has(JsonElement root, string key, out JsonElement value)
        {
            value = default(JsonElement);
            // This is false when the root is not an object, the key is absent, or its value is
            // JSON null.
            return root.ValueKind == JsonValueKind.Object && root.TryGetProperty(key, out value) && value.ValueKind != JsonValueKind.Null;
        }

        private static string _String(JsonElement root, string key, string fallback)
        {
            JsonElement v;
            // A value that is not a string comes back as its raw JSON text; for example, a port of
            // 8080 read as a string gives "8080".
            return _Has(root, key, out v) ? (v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText()) : fallback;
        }

        private static long _Int(JsonElement root, string key, long fallback)
        {
            JsonElement v;
            // Only a JSON number is read, and it must fit a long with no fraction, as GetInt64
            // requires; a quoted "30" gives the fallback.
            return _Has(root, key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt64() : fallback;
        }

        private static float _Float(JsonElement root, string key, float fallback)
        {
            JsonElement v;
            return _Has(root, key, out v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : fallback;
        }

        private static bool _Bool(JsonElement root, string key, bool fallback)
        {
            JsonElement v;
            // Only the literals true and false count, so a quoted "true" gives the fallback.
            return _Has(root, key, out v) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) ? v.GetBoolean() : fallback;
        }

        private static T _Enum<T>(JsonElement root, string key, T fallback) where T : struct
        {
            T result;
            // This is case-insensitive, so "facebook" gives SDKPlatform.Facebook; a missing key
            // yields "", which does not parse and gives the fallback.
            return Enum.TryParse(_String(root, key, ""), true, out result) ? result : fallback;
        }
    }
}
