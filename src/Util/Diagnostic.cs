using System;

namespace JalsaVel.Util
{
    public static class Diagnostic
    {
        public enum SystemType
        {
            Windows,
            Linux,
            MacOS
        }

        public static SystemType GetOS()
        {
            if (OperatingSystem.IsWindows())
            {
                return SystemType.Windows;
            }
            if (OperatingSystem.IsMacOS())
            {
                return SystemType.MacOS;
            }
            return SystemType.Linux;
        }

        /// <summary>
        /// Windows 11 also reports major version 10; its builds start at 22000.
        /// </summary>
        public static bool IsWindows10()
        {
            var version = Environment.OSVersion.Version;
            return OperatingSystem.IsWindows() && version.Major == 10 && version.Build < 22000;
        }
    }
}
