// Stand-in for Unity's SystemInfo: the device this runs on, as a plain desktop device.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC"; } }
        public static string deviceUniqueIdentifier { get { return System.Environment.MachineName; } }
    }
}
