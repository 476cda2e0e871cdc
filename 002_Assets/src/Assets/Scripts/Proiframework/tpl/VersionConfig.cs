/*
 * Holds version data as plain fields: the app version with language, OS and extra key/value pairs,
 * and a bundle manifest whose entries carry URL, level, CRC, size and an encryption flag. Each
 * class turns its dotted version string into an int on the first read of versionValue and caches
 * it. The two top-level configs just drop the dots, while VersionBundle packs each part into three
 * decimal digits.
 */
using System;

namespace Helper
{
    namespace Config
    {
        /// <summary>
        /// 版本信息的配置类
        /// </summary>
        public class VersionConfig
        {
            public string version;
            public string language;
            public string os;
            public OtherData[] other;

            private int _versionValue;
            public int versionValue
            {
                get
                {
                    // A cached value below 1 counts as not yet parsed, so a version that parses to
                    // 0 is parsed again on every read; once a value is cached, later changes to
                    // version are not seen.
                    if (_versionValue < 1)
                    {
                        // Example: "1.2.3" loses its dots and becomes 123; version must not be
                        // null and must hold only digits and dots, or int.Parse throws.
                        _versionValue = int.Parse(version.Replace(".", string.Empty));
                    }

                    return _versionValue;
                }
                
            }
        }

        public class OtherData
        {
            public string key;
            public string value;
        }

        /// <summary>
        /// 平台资源信息的配置类
        /// </summary>
        public class VersionBundleConfig
        {
            public string version;
            public VersionBundle[] bundles;

            private int _versionValue;
            public int versionValue
            {
                get
                {
                    if (_versionValue < 1)
                    {
                        _versionValue = int.Parse(version.Replace(".", string.Empty));
                    }

                    return _versionValue;
                }

            }
        }

        public class VersionBundle
        {
            public string id;
            public string url;
            public string version;
            public int level;
            public uint crc;
            public uint size;
            public bool isEncrypted;

            private int _versionValue;
            public int versionValue
            {
                get
                {
                    if (_versionValue < 1)
                    {
                        // Each dotted part takes three decimal places, so "1.2.3" gives ((0 × 1000
                        // + 1) × 1000 + 2) × 1000 + 3 = 1002003.
                        foreach (string part in version.Split('.')) _versionValue = _versionValue * 1000 + int.Parse(part);
                    }

                    return _versionValue;
                }

            }
        }
    }
}
