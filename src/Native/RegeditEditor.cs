/*
 * Reads the display adapters recorded in the Windows registry. GetInstalledGraphicAdapters walks
 * the numbered subkeys of one device class key. For each subkey with a MatchingDeviceId it builds
 * a RegeditAdapter: the Id is trimmed by getVendorAndDevice, and the Ram is the memory value
 * turned into bytes by toBytes and then into megabytes. Off Windows, or when the class key is
 * absent, the list comes back empty.
 */
using JalsaVel.Adapter.Model;
using JalsaVel.Util;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalsaVel.Native
{
    public static class RegeditEditor
    {
        private const string DisplayAdapterClassKey = @"SYSTEM\CurrentControlSet\Control\Class\{4d36e968-e325-11ce-bfc1-08002be10318}";

        /// <summary>
        /// The display adapters the registry holds with their memory in MB. Empty off Windows.
        /// </summary>
        public static List<RegeditAdapter> GetInstalledGraphicAdapters()
        {
            var adapters = new List<RegeditAdapter>();
            if (!OperatingSystem.IsWindows())
            {
                return adapters;
            }

            // The one-argument OpenSubKey opens read-only and gives null for an absent key.
            using var classKey = Registry.LocalMachine.OpenSubKey(DisplayAdapterClassKey);
            if (classKey == null)
            {
                return adapters;
            }

            // Adapters are the numbered subkeys ("0000", "0001"); "Properties" is not readable.
            foreach (var subKeyName in classKey.GetSubKeyNames().Where(n => n.All(char.IsDigit)))
            {
                using var adapterKey = classKey.OpenSubKey(subKeyName);
                // A missing subkey and a value that is not a string both become null here and are
                // skipped.
                var matchingDeviceId = adapterKey?.GetValue("MatchingDeviceId") as string;
                if (string.IsNullOrEmpty(matchingDeviceId))
                {
                    continue;
                }
                adapters.Add(new RegeditAdapter
                {
                    Id = getVendorAndDevice(matchingDeviceId),
                    Ram = (long) DriveUtil.ConvertBytesToMegabytes(toBytes(adapterKey.GetValue("HardwareInformation.qwMemorySize")))
                });
            }
            return adapters;
        }

        /// <summary>
        /// "pci\ven_1002&amp;dev_67df&amp;rev_e7" gives "PCI\VEN_1002&amp;DEV_67DF": the PNP device id has
        /// SUBSYS_ between the device and the revision, so only the leading part matches.
        /// </summary>
        private static string getVendorAndDevice(string matchingDeviceId)
        {
            var parts = matchingDeviceId.ToUpperInvariant().Split('&');
            return string.Join("&", parts.TakeWhile(p => !p.StartsWith("SUBSYS_") && !p.StartsWith("REV_") && !p.StartsWith("CC_")));
        }

        private static long toBytes(object value)
        {
            switch (value)
            {
                case long l:
                    return l;
                case int i:
                    // A DWORD arrives as a signed int, and the uint cast keeps large sizes
                    // positive: -1 becomes 4294967295.
                    return (uint) i;
                case byte[] bytes when bytes.Length > 0:
                    // The zeroed buffer pads short values, and only the first eight bytes of
                    // longer ones are used.
                    var buffer = new byte[8];
                    Array.Copy(bytes, buffer, Math.Min(bytes.Length, 8));
                    return BitConverter.ToInt64(buffer, 0);
                default:
                    return 0;
            }
        }
    }
}
