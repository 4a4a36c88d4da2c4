// Stand-in for UnityEngine's Application (product name, version, frame rate, OpenURL printed as
// "[OpenURL] <url>"), SystemInfo (this machine's data), DeviceType and Handheld (Vibrate printed as
// "[Vibrate]").
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        public static string productName => "Game";

        public static string version => "1.0";

        // Kept only: frames are stepped by the host at a fixed 1/30 s.
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            Console.WriteLine("[OpenURL] " + url);
        }
    }

    public enum DeviceType
    {
        Unknown,
        Handheld,
        Console,
        Desktop
    }

    public static class SystemInfo
    {
        private static string s_id;

        // A stable identifier of this machine (hash of its name).
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_id == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                    s_id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_id;
            }
        }

        public static string deviceModel => "Desktop " + RuntimeInformation.OSArchitecture;

        public static DeviceType deviceType => DeviceType.Desktop;

        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("[Vibrate]");
        }
    }
}
