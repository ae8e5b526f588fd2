// Stand-in for the Hardware.Info NuGet package (not served here): reads this machine's /proc and /sys.
// Written from the program's callers, not from that package's source.
// HARDWARE_INFO_ROOT, when set, is read instead of "/" (<root>/proc/cpuinfo, <root>/sys/...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Hardware.Info
{
    public class HardwareInfo : IHardwareInfo
    {
        private static readonly Dictionary<string, string> vendors = new Dictionary<string, string>
        {
            { "0x10de", "NVIDIA Corporation" },
            { "0x1002", "Advanced Micro Devices, Inc. [AMD/ATI]" },
            { "0x8086", "Intel Corporation" }
        };

        public List<CPU> CpuList { get; private set; } = new List<CPU>();
        public List<VideoController> VideoControllerList { get; private set; } = new List<VideoController>();

        private static string root()
        {
            var root = Environment.GetEnvironmentVariable("HARDWARE_INFO_ROOT");
            return string.IsNullOrEmpty(root) ? "/" : root;
        }

        /// <summary>
        /// One CPU per physical package ("physical id"); threads are the logical processors of that
        /// package, cores its "cpu cores" value (the thread count when the kernel does not give it).
        /// The processor time is not measured, so includePercentProcessorTime changes nothing.
        /// </summary>
        public void RefreshCPUList(bool includePercentProcessorTime)
        {
            var list = new List<CPU>();
            var path = Path.Combine(root(), "proc", "cpuinfo");
            if (File.Exists(path))
            {
                var processors = new List<Dictionary<string, string>>();
                Dictionary<string, string> current = null;
                foreach (var line in File.ReadLines(path))
                {
                    var colon = line.IndexOf(':');
                    if (colon < 0)
                    {
                        current = null;
                        continue;
                    }

                    if (current == null)
                    {
                        current = new Dictionary<string, string>();
                        processors.Add(current);
                    }

                    current[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }

                foreach (var package in processors.Where(p => p.ContainsKey("processor"))
                             .GroupBy(p => p.GetValueOrDefault("physical id", "0")))
                {
                    var first = package.First();
                    var threads = (uint) package.Count();
                    list.Add(new CPU
                    {
                        Name = first.GetValueOrDefault("model name", ""),
                        Description = $"{first.GetValueOrDefault("vendor_id", "")} Family {first.GetValueOrDefault("cpu family", "")} " +
                                      $"Model {first.GetValueOrDefault("model", "")} Stepping {first.GetValueOrDefault("stepping", "")}",
                        NumberOfCores = uint.TryParse(first.GetValueOrDefault("cpu cores", ""), out var cores) ? cores : threads,
                        NumberOfLogicalProcessors = threads
                    });
                }
            }

            CpuList = list;
        }

        /// <summary>
        /// The PCI devices of the display class (0x03). The name is the device's "label" when the
        /// system gives one; the driver version is the bound driver's module version.
        /// </summary>
        public void RefreshVideoControllerList()
        {
            var list = new List<VideoController>();
            var devices = Path.Combine(root(), "sys", "bus", "pci", "devices");
            if (Directory.Exists(devices))
            {
                foreach (var device in Directory.GetDirectories(devices).OrderBy(d => d, StringComparer.Ordinal))
                {
                    if (!read(device, "class").StartsWith("0x03"))
                        continue;

                    var vendorId = read(device, "vendor");
                    var manufacturer = vendors.GetValueOrDefault(vendorId, vendorId);
                    var name = read(device, "label");
                    if (name == "")
                        name = $"{manufacturer} device {read(device, "device")}";

                    list.Add(new VideoController
                    {
                        Manufacturer = manufacturer,
                        Name = name,
                        Description = name,
                        DriverVersion = driverVersion(device)
                    });
                }
            }

            VideoControllerList = list;
        }

        private static string driverVersion(string device)
        {
            var driver = new FileInfo(Path.Combine(device, "driver")).LinkTarget;
            if (driver == null)
                return "";

            // The driver's "module" link names its module when it differs from the driver's name.
            var module = new FileInfo(Path.Combine(device, "driver", "module")).LinkTarget ?? driver;
            return read(Path.Combine(root(), "sys", "module", Path.GetFileName(module.TrimEnd('/'))), "version");
        }

        private static string read(string folder, string file)
        {
            var path = Path.Combine(folder, file);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : "";
        }
    }
}
