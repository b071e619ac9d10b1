// Stand-in for Unity's SystemInfo: plain fixed values for a desktop with no graphics device.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "0000000000000000000000000000000000000000"; } }
        public static string deviceModel { get { return "Desktop"; } }
        public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
    }
}
