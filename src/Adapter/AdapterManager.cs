/*
 * Discovers CPUs and graphics adapters into one shared static list and answers capability
 * questions about them. Init chooses the path by platform. On Windows it queries WMI for
 * processors and video controllers and classifies each controller by name. It then overwrites RAM
 * figures through NvAPI for Nvidia cards and through registry data for AMD cards. Elsewhere it
 * reads CPUs through Hardware.Info, falls back to sysctl on macOS, and on Linux adds Nvidia cards
 * from nvidia-smi output and AMD controllers with a fixed RAM value. Every query reads the
 * Adapters view, which is empty until Init has run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using JalsaVel.Adapter.Model;
using JalsaVel.Log;
using JalsaVel.Native;
using JalsaVel.Process;
using JalsaVel.Util;
using JalsaVel.Util.Json;
using Hardware.Info;
using NvAPIWrapper;
using Diagnostic = JalsaVel.Util.Diagnostic;

namespace JalsaVel.Adapter {
    public class AdapterManager {
        /// <summary>
        /// Adapter categories used to filter the list; Cpu marks processor entries, while Unknown
        /// covers integrated or unrecognised controllers on the Windows path.
        /// </summary>
        public enum AdapterType {
            Unknown,
            Nvidia,
            Amd,
            Dual,
            Cpu
        }

        /// <summary>
        /// Shared by every static method and filled only by appending; nothing here clears it, so
        /// each Init call adds its entries to whatever is already present.
        /// </summary>
        private static List<Model.Adapter> allAdapters = new List<Model.Adapter>();
        /// <summary>
        /// Stays null unless the Windows path finds an Nvidia controller; IsCudaCompatible treats
        /// null as "no match".
        /// </summary>
        private static List<NvidiaCuda> cudaAdapters;
        /// <summary>
        /// Set only on the Windows path when an AMD controller is found, and read by
        /// correctAmdRamValues right after.
        /// </summary>
        private static List<RegeditAdapter> regeditAdapters;

        /// <summary>
        /// Returns the live list itself, so callers see later RAM corrections and can modify the
        /// shared state.
        /// </summary>
        public static List<Model.Adapter> AllAdapters => allAdapters;

        /// <summary>
        /// FindAll builds a new filtered list on every access, so each query method below pays a
        /// full scan and sees the current IsSupported values.
        /// </summary>
        public static List<Model.Adapter> Adapters =>
            allAdapters.FindAll(delegate(Model.Adapter a) { return a.IsSupported; });

        /// <summary>
        /// Any exception during discovery is logged and swallowed, so the list may be left partly
        /// filled. For example, the CPUs may already be added when a later video query throws.
        /// </summary>
        public static void Init() {
            LogManager.Debug("Init AdapterManager.");

            try {
                //Mac and Linux use local commands. Windows prefers WMI Queries
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) {
                    findAllAdapters();
                }
                else {
                    findAllAdaptersUnix();
                }
            } catch (System.Exception e) {
                LogManager.Error(e.ToString());
            }
        }

        /// <summary>
        /// CPU entries get placeholder "0" strings for driver and PNP id because only GPU entries
        /// are matched by PNP id later.
        /// </summary>
        public static void findAllAdaptersUnix() {
            IHardwareInfo hardwareInfo = new HardwareInfo();
            // The false argument is passed through to Hardware.Info's CPU refresh; only names,
            // descriptions and core/thread counts are read from the result.
            hardwareInfo.RefreshCPUList(false);

            foreach (CPU cpu in hardwareInfo.CpuList) {
                // Entries with blank names are skipped, so an empty CpuList can leave the list
                // empty and trigger the macOS fallback below.
                if (!string.IsNullOrWhiteSpace(cpu.Name)) {
                    allAdapters.Add(new Model.Adapter {
                        Name = cpu.Name,
                        Description = cpu.Description,
                        DriverVersion = "0",
                        PNPDeviceId = "0",
                        Cores = (int) cpu.NumberOfCores,
                        Threads = (int) cpu.NumberOfLogicalProcessors,
                        AdapterType = AdapterType.Cpu
                    });
                }
            }

            // This fallback runs only when no CPU was added at all, including from earlier calls.
            // The fixed 8 cores and 8 threads make GetOptimalCpuThreads return 8 / 2 = 4 for this
            // entry.
            if (!allAdapters.Any() && (Diagnostic.GetOS() == Diagnostic.SystemType.MacOS)) {
                var cpu = ProcessHandler.Exec("sysctl -n machdep.cpu.brand_string");
                allAdapters.Add(new Model.Adapter {
                    Name = cpu.Trim(),
                    Description = cpu.Trim(),
                    DriverVersion = "0",
                    PNPDeviceId = "0",
                    Cores = 8,
                    Threads = 8,
                    AdapterType = AdapterType.Cpu
                });
            }

            // GPU discovery on the Unix path happens only on Linux; on macOS only the CPU entries
            // exist.
            if (Diagnostic.GetOS() == Diagnostic.SystemType.Linux) {
                hardwareInfo.RefreshVideoControllerList();

                // nvidia-smi is run only when some controller's manufacturer mentions nvidia. Its
                // CSV lines are expected as name, total memory, driver version, without header or
                // units.
                if (hardwareInfo.VideoControllerList.Any(h => h.Manufacturer.ToLower().Contains("nvidia"))) {
                    var cudaCards = getNvidiaAdapters();
                    // Empty output becomes a single empty line with one field, which the length
                    // check below skips, so a failed nvidia-smi call adds nothing.
                    foreach (var card in cudaCards.Trim().Split("\n")) {
                        var info = card.Split(",");
                        if (info.Length >= 3) {
                            // NumberStyles.Any lets the leading space left by Split(",") parse. A
                            // failed parse leaves v at 0, giving AdapterRam 0.
                            double.TryParse(info[1], NumberStyles.Any, CultureInfo.InvariantCulture, out var v);
                            // Memory is rounded to whole thousands and rescaled by 1024: 8192
                            // gives 8.192, which rounds to 8, giving 8192. 6144 gives 6.144, then
                            // 6, then 6144. So typical power-of-two sizes come back unchanged.
                            allAdapters.Add(new Model.Adapter {
                                    Name = info[0],
                                    AdapterRam = ((long) Math.Round(v / 1000, 0)) * 1024,
                                    Description = info[0],
                                    DriverVersion = info[2].Trim(),
                                    PNPDeviceId = "PNPDeviceId",
                                    AdapterType = AdapterType.Nvidia,
                                    Cores = 0,
                                    Threads = 0
                                }
                            );
                        }
                    }
                }

                // AMD controllers are recognised by a manufacturer string containing "advanced"
                // and are added without any nvidia-smi style query.
                foreach (var dedicated in hardwareInfo.VideoControllerList.Where(h => h.Manufacturer.ToLower().Contains("advanced"))) {
                        // The fixed 9999 exceeds both the 3000 threshold in IsHighPerformance and
                        // the 6000 threshold in IsCuda11Ready, so any such card counts as large.
                        allAdapters.Add(new Model.Adapter {
                            Name = dedicated.Name.Trim(),
                            AdapterRam = 9999,
                            Description = dedicated.Description.Trim(),
                            DriverVersion = dedicated.DriverVersion,
                            PNPDeviceId = "PNPDeviceId",
                            AdapterType = AdapterType.Amd,
                            Cores = 0,
                            Threads = 0
                        });
                }
            }
        }

        /// <summary>
        /// Returns the raw nvidia-smi text, or an empty string when the command throws, letting the
        /// caller's parse loop find nothing.
        /// </summary>
        private static string getNvidiaAdapters()
        {
            var result = "";
            try {
                result = ProcessHandler.Exec("nvidia-smi --query-gpu=gpu_name,memory.total,driver_version --format=csv,noheader,nounits");
            }
            catch (System.Exception e) {
                LogManager.Error("nvidia-smi not found", e);
            }
            return result;

        }

        /// <summary>
        /// Serializes every entry in allAdapters, supported or not, in camelCase form.
        /// </summary>
        public static void LogSupportedAdapters() {
            LogManager.Info($"Adapters: {JsonUtil.Serialize(allAdapters, JsonUtil.CaseType.CamelCase)}");
        }

        /// <summary>
        /// Checks only the first supported Nvidia entry. Dots are removed and the last five digits
        /// are compared with v. For example, "30.0.14.5678" becomes "300145678", its tail "45678"
        /// gives 45678, and 45678 &gt;= 41100 returns true. With no Nvidia entry or an unparsable
        /// tail it returns false.
        /// </summary>
        private static bool isCorrectNvidiaDriver(int v) {
            Model.Adapter adapter = Adapters.Find(a => a.AdapterType == AdapterType.Nvidia);

            if (adapter != null) {
                var onlyNumbers = adapter.DriverVersion.Replace(".", "");
                // Math.Max keeps Substring valid when fewer than five digits remain; the whole
                // digit string is then used.
                onlyNumbers = onlyNumbers.Substring(Math.Max(0, onlyNumbers.Length - 5));
                int driverId = 0;
                if (int.TryParse(onlyNumbers, out driverId) && driverId >= v) {
                    return true;
                }
            }

            return false;
        }

        public static bool IsNvidiaDriverOk() {
            // Compares the driver's last five digits against 41100 through isCorrectNvidiaDriver.
            return isCorrectNvidiaDriver(411_00);
        }

        public static bool IsCuda11NvidiaDriverOk() {
            // Same check with the higher threshold 45638, so a driver passing this also passes
            // IsNvidiaDriverOk.
            return isCorrectNvidiaDriver(456_38);
        }

        /// <summary>
        /// True when any supported Nvidia entry has AdapterRam below 3000, in the units AdapterRam
        /// holds after discovery and correction.
        /// </summary>
        public static bool IsNvidiaLessThanOrEqual2gbAvailable() {
            return Adapters.Any(a => a.AdapterRam < 3000 && a.AdapterType == AdapterType.Nvidia);
        }

        /// <summary>
        /// Dual is counted as a GPU here together with Amd and Nvidia; Unknown controllers such as
        /// integrated ones are not.
        /// </summary>
        public static bool IsAnyGpuAvailable() {
            return Adapters.Any(a =>
                a.AdapterType == AdapterType.Amd || a.AdapterType == AdapterType.Nvidia ||
                a.AdapterType == AdapterType.Dual);
        }

        public static bool IsAnyAdapterAvailable(AdapterType adapter) {
            return Adapters.Any(a => a.AdapterType == adapter);
        }

        public static bool IsAnyCpuAvailable() {
            return Adapters.Any(a => a.AdapterType == AdapterType.Cpu);
        }

        /// <summary>
        /// Sums Cores over all supported CPU entries. With no CPU entries the sum is 0, so
        /// multi-socket machines report their combined count.
        /// </summary>
        public static int GetCpuCores() {
            var cpu = Adapters.Where(a => a.AdapterType == AdapterType.Cpu);
            if (cpu != null) {
                return cpu.Sum(a => a.Cores);
            }

            return 1;
        }

        /// <summary>
        /// Same summation over Threads. On macOS with the sysctl fallback it returns the fixed 8.
        /// </summary>
        public static int GetCpuThreads() {
            var cpu = Adapters.Where(a => a.AdapterType == AdapterType.Cpu);
            if (cpu != null) {
                return cpu.Sum(a => a.Threads);
            }

            return 1;
        }

        /// <summary>
        /// When threads exceed cores it returns the core count, e.g. 8 cores and 16 threads give 8.
        /// Otherwise fewer than 4 cores give 1, e.g. 2 and 2 give 1. Anything else gives half the
        /// cores, rounded down, e.g. 6 and 6 give 3.
        /// </summary>
        public static int GetOptimalCpuThreads() {
            int cores = GetCpuCores();

            if (GetCpuThreads() > cores) {
                return cores;
            }

            if (cores < 4) {
                return 1;
            }

            return cores / 2;
        }

        /// <summary>
        /// The Windows path. It records processors first, then video controllers. Name-based RAM
        /// guesses come next, followed by the vendor-specific passes, which overwrite AdapterRam
        /// for entries whose PNP id matches.
        /// </summary>
        private static void findAllAdapters() {
            ManagementObjectSearcher searchProcessor =
                new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            // One entry is added per WMI processor object. On multi-socket systems this gives
            // several CPU entries, which GetCpuCores and GetCpuThreads sum.
            foreach (ManagementObject mo in searchProcessor.Get()) {
                int cores = 0;
                int threads = 0;
                // Missing properties come back as "0" from getProperty, so failed parses and
                // absent values both leave the count at 0.
                int.TryParse(getProperty(mo, "NumberOfCores"), out cores);
                int.TryParse(getProperty(mo, "NumberOfLogicalProcessors"), out threads);

                allAdapters.Add(new Model.Adapter {
                    Name = getProperty(mo, "Name"),
                    Description = getProperty(mo, "Description"),
                    DriverVersion = "0",
                    PNPDeviceId = "0",
                    Cores = cores,
                    Threads = threads,
                    AdapterType = AdapterType.Cpu,
                });
            }

            ManagementObjectSearcher myVideoObject =
                new ManagementObjectSearcher("SELECT * FROM Win32_VideoController");
            foreach (ManagementObject mo in myVideoObject.Get()) {
                long ram = 0;
                // WMI's AdapterRAM is a 32-bit byte count, so larger cards need the corrections
                // that follow.
                long.TryParse(getProperty(mo, "adapterRAM"), out ram);

                AdapterType adapterType;
                var name = getProperty(mo, "Name");
                var lowerName = name.ToLower();
                // Order matters: the integrated check runs first, so "amd radeon vega 8 graphics"
                // becomes Unknown even though it contains "amd". "radeon rx vega 56" fails the
                // pattern, because 5 is not in [368], and becomes Amd. In "vega 64", the 6 matches
                // but the following 4 fails the trailing end-or-space group.
                if (lowerName.Contains("intel") || Regex.Match(lowerName, @"vega\s+([368]|10|11)($|\s+)").Success) {
                    adapterType = AdapterType.Unknown;
                }
                else if (lowerName.Contains("amd") || lowerName.Contains("radeon") || Regex.Match(lowerName, @"r\d \d+").Success || Regex.Match(lowerName, @"hd\d{4}").Success) {
                    adapterType = AdapterType.Amd;
                }
                else if (lowerName.Contains("nvidia") || lowerName.Contains("geforce") || lowerName.Contains("quadro")
                   || lowerName.Contains("nvs") || lowerName.Contains("tesla")) {
                    // Reached only if neither the integrated nor the AMD checks matched, so a name
                    // containing both "amd" and "nvidia" is classed as Amd.
                    adapterType = AdapterType.Nvidia;
                }
                else {
                    adapterType = AdapterType.Unknown;
                }

                // The appended space lets a name ending in the size still match. "geforce gtx 1060
                // 6gb " yields group "6". Only a single digit preceded by whitespace qualifies, so
                // "11gb" never matches.
                var correct = Regex.Match(lowerName + " ", @"\s(\d)\s?gb\s", RegexOptions.Multiline);
                if (correct.Success) {
                    // Overrides the WMI value with the named size in bytes, e.g. 6 gives 6 *
                    // 1024^3 = 6442450944, before the byte-to-megabyte conversion below.
                    ram = (System.Convert.ToInt16(correct.Groups[1].Value) * 1024L * 1024L * 1024L);
                }

                allAdapters.Add(new Model.Adapter {
                    Name = name,
                    AdapterRam = (long) DriveUtil.ConvertBytesToMegabytes(ram),
                    Description = getProperty(mo, "Description"),
                    DriverVersion = getProperty(mo, "DriverVersion"),
                    PNPDeviceId = getProperty(mo, "PNPDeviceId"),
                    AdapterType = adapterType,
                    Cores = 0,
                    Threads = 0
                });
            }

            // The CUDA name table is created only here, so it exists only on Windows with at least
            // one Nvidia controller. The NvAPI pass then replaces AdapterRam for matching cards.
            if (allAdapters.Any(a => a.AdapterType == AdapterType.Nvidia)) {
                cudaAdapters = new List<NvidiaCuda>();
                prepareCudaDevices();
                correctNvidiaRamValues();
            }

            // Registry data is loaded only when an AMD controller was found, and must precede
            // correctAmdRamValues, which iterates it.
            if (allAdapters.Any(a => a.AdapterType == AdapterType.Amd)) {
                regeditAdapters = RegeditEditor.GetInstalledGraphicAdapters();
                correctAmdRamValues();
            }
        }

        /// <summary>
        /// Loads NvAPI, builds a PNP-style id from each physical GPU's PCI identifiers and assigns
        /// its dedicated memory to every entry whose PNP id contains that id. Any exception is
        /// logged as a warning and leaves the RAM values already set.
        /// </summary>
        private static void correctNvidiaRamValues() {
            try {
                NVIDIA.Initialize();
                var gpus = NvAPIWrapper.GPU.PhysicalGPU.GetPhysicalGPUs();
                for (int i = 0; i < gpus.Length; i++) {
                    var gpu = gpus[i];
                    // Matching is by substring, so the WMI PNPDeviceId, which carries extra text
                    // around the vendor, device and subsystem parts, still matches.
                    var gpuDevices = allAdapters.FindAll(a => a.PNPDeviceId.Contains(
                        getVirtualPNPDeviceId(
                            gpu.BusInformation.PCIIdentifiers.VendorId,
                            gpu.BusInformation.PCIIdentifiers.ExternalDeviceId,
                            gpu.BusInformation.PCIIdentifiers.SubSystemId
                        )
                    ));
                    if (gpuDevices != null) {
                        foreach (var device in gpuDevices) {
                            // Dedicated memory in kilobytes divided by 1024, e.g. 8388608 gives
                            // 8192, on the same scale as the thresholds used elsewhere.
                            device.AdapterRam = gpu.MemoryInformation.DedicatedVideoMemoryInkB / 1024;
                        }
                    }
                }

                NVIDIA.Unload();
            } catch (System.Exception e) {
                LogManager.Warn(e);
            }
        }

        /// <summary>
        /// For each registry adapter, assigns its Ram to every entry whose PNP id contains the
        /// registry Id. Exceptions are logged as warnings.
        /// </summary>
        private static void correctAmdRamValues()
        {
            try {
                foreach (var gpu in regeditAdapters) {
                    var gpuDevices = allAdapters.FindAll(a => a.PNPDeviceId.Contains(
                        gpu.Id
                    ));
                    if (gpuDevices != null) {
                        foreach (var device in gpuDevices) {
                            // The registry value replaces whatever the WMI and name-based steps
                            // produced, unchanged.
                            device.AdapterRam = gpu.Ram;
                        }
                    }
                }

            } catch (System.Exception e) {
                LogManager.Warn(e);
            }
        }

        /// <summary>
        /// Builds "VEN_…&amp;DEV_…&amp;SUBSYS_…" with the vendor and device converted by DecToHex
        /// at width 4 and the subsystem at width 8, matching the layout inside WMI PNP ids.
        /// </summary>
        private static string getVirtualPNPDeviceId(long ven, long dev, long subsys) {
            return "VEN_" + ConvertUtil.DecToHex(ven, 4) + "&DEV_" + ConvertUtil.DecToHex(dev, 4) + "&SUBSYS_" +
                   ConvertUtil.DecToHex(subsys, 8);
        }

        /// <summary>
        /// Returns the property as text, or "0" when the value is null or the lookup throws.
        /// Numeric callers therefore parse 0, and string fields such as Name can hold "0".
        /// </summary>
        private static string getProperty(ManagementObject mo, string property) {
            try {
                var value = mo.GetPropertyValue(property);
                if (value != null) {
                    return value.ToString();
                }
            } catch {
            }

            return "0";
        }

        /// <summary>
        /// True when the card matches a table entry of at least 3.5 or has more than 6000
        /// AdapterRam.
        /// </summary>
        public static bool IsCuda11Ready(Model.Adapter gpu) {
            return IsCudaCompatible(gpu, 3.5) || gpu.AdapterRam > 6000;
        }

        /// <summary>
        /// Not the exact negation of IsCuda11Ready: at exactly 6000 with no qualifying table match,
        /// both methods return false.
        /// </summary>
        public static bool IsNotCuda11Ready(Model.Adapter gpu) {
            return !IsCudaCompatible(gpu, 3.5) && gpu.AdapterRam < 6000;
        }

        public static bool IsCudaCompatible(Model.Adapter gpu, double minimalVersion) {
            // The table is null on Linux and macOS, and on Windows without an Nvidia controller,
            // so every card is reported incompatible there.
            if (cudaAdapters == null) {
                return false;
            }

            // Entries match by substring against the card name with spaces removed and lowercased,
            // so any entry matching is enough; short entries such as "410" or "x1" also match
            // longer names that contain them.
            return cudaAdapters.Any(c =>
                gpu.Name.Replace(" ", "").ToLower().Contains(c.Name) && c.Version >= minimalVersion);
        }

        /// <summary>
        /// Counts only Amd, Nvidia or Dual entries above 3000; Linux AMD entries always qualify
        /// through their fixed 9999.
        /// </summary>
        public static bool IsHighPerformance() {
            return Adapters.Any(a => a.AdapterRam > 3000 && (a.AdapterType == AdapterType.Amd ||
                    a.AdapterType == AdapterType.Nvidia || a.AdapterType == AdapterType.Dual)
            );
        }
        
        /// <summary>
        /// Fills the lookup table of lowercase name fragments and numbers searched by
        /// IsCudaCompatible. Because matching uses Any, duplicates and order do not change results.
        /// A card name can match several entries at once, e.g. "quadrok2000d" contains both "k2000"
        /// and "k2000d".
        /// </summary>
        private static void prepareCudaDevices() {
            cudaAdapters.Add(new NvidiaCuda("k80", 3.7));
            cudaAdapters.Add(new NvidiaCuda("k40", 3.5));
            cudaAdapters.Add(new NvidiaCuda("k20", 3.5));
            cudaAdapters.Add(new NvidiaCuda("c2075", 2));
            cudaAdapters.Add(new NvidiaCuda("c2050", 2));
            cudaAdapters.Add(new NvidiaCuda("c2070", 2));
            cudaAdapters.Add(new NvidiaCuda("a100", 7.5));
            cudaAdapters.Add(new NvidiaCuda("t4", 7.5));
            cudaAdapters.Add(new NvidiaCuda("v100", 7));
            cudaAdapters.Add(new NvidiaCuda("p100", 6));
            cudaAdapters.Add(new NvidiaCuda("p40", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p4", 6.1));
            cudaAdapters.Add(new NvidiaCuda("m60", 5.2));
            cudaAdapters.Add(new NvidiaCuda("m40", 5.2));
            cudaAdapters.Add(new NvidiaCuda("k80", 3.7));
            cudaAdapters.Add(new NvidiaCuda("k40", 3.5));
            cudaAdapters.Add(new NvidiaCuda("k20", 3.5));
            cudaAdapters.Add(new NvidiaCuda("k10", 3));
            cudaAdapters.Add(new NvidiaCuda("rtx8000", 7.5));
            cudaAdapters.Add(new NvidiaCuda("rtx6000", 7.5));
            cudaAdapters.Add(new NvidiaCuda("rtx5000", 7.5));
            cudaAdapters.Add(new NvidiaCuda("rtx4000", 7.5));
            cudaAdapters.Add(new NvidiaCuda("gv100", 7));
            cudaAdapters.Add(new NvidiaCuda("gp100", 6));
            cudaAdapters.Add(new NvidiaCuda("p6000", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p5000", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p4000", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p2000", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p1000", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p620", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p600", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p400", 6.1));
            cudaAdapters.Add(new NvidiaCuda("m6000", 5.2));
            cudaAdapters.Add(new NvidiaCuda("k6000", 3.5));
            cudaAdapters.Add(new NvidiaCuda("m5000", 5.2));
            cudaAdapters.Add(new NvidiaCuda("k5200", 3.5));
            cudaAdapters.Add(new NvidiaCuda("k5000", 3));
            cudaAdapters.Add(new NvidiaCuda("m4000", 5.2));
            cudaAdapters.Add(new NvidiaCuda("k4200", 3));
            cudaAdapters.Add(new NvidiaCuda("k4000", 3));
            cudaAdapters.Add(new NvidiaCuda("m2000", 5.2));
            cudaAdapters.Add(new NvidiaCuda("k2200", 3));
            cudaAdapters.Add(new NvidiaCuda("k2000", 3));
            cudaAdapters.Add(new NvidiaCuda("k2000d", 3));
            cudaAdapters.Add(new NvidiaCuda("k1200", 5));
            cudaAdapters.Add(new NvidiaCuda("k620", 5));
            cudaAdapters.Add(new NvidiaCuda("k600", 3));
            cudaAdapters.Add(new NvidiaCuda("k420", 3));
            cudaAdapters.Add(new NvidiaCuda("410", 3));
            cudaAdapters.Add(new NvidiaCuda("7000", 2));
            cudaAdapters.Add(new NvidiaCuda("rtx3000", 7.5));
            cudaAdapters.Add(new NvidiaCuda("p5200", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p5000", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p4200", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p4000", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p3200", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p3000", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p2000", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p1000", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p600", 6.1));
            cudaAdapters.Add(new NvidiaCuda("p500", 6.1));
            cudaAdapters.Add(new NvidiaCuda("m5500", 5.2));
            cudaAdapters.Add(new NvidiaCuda("m2200m", 5.2));
            cudaAdapters.Add(new NvidiaCuda("m1200", 5));
            cudaAdapters.Add(new NvidiaCuda("m620", 5.2));
            cudaAdapters.Add(new NvidiaCuda("m520", 5));
            cudaAdapters.Add(new NvidiaCuda("k6000m", 3));
            cudaAdapters.Add(new NvidiaCuda("k5200m", 3));
            cudaAdapters.Add(new NvidiaCuda("k5100m", 3));
            cudaAdapters.Add(new NvidiaCuda("m5000m", 5));
            cudaAdapters.Add(new NvidiaCuda("k500m", 3));
            cudaAdapters.Add(new NvidiaCuda("k4200m", 3));
            cudaAdapters.Add(new NvidiaCuda("k4100m", 3));
            cudaAdapters.Add(new NvidiaCuda("m4000m", 5));
            cudaAdapters.Add(new NvidiaCuda("k3100m", 3));
            cudaAdapters.Add(new NvidiaCuda("m3000m", 5));
            cudaAdapters.Add(new NvidiaCuda("k2200m", 3));
            cudaAdapters.Add(new NvidiaCuda("k2100m", 3));
            cudaAdapters.Add(new NvidiaCuda("m2000m", 5));
            cudaAdapters.Add(new NvidiaCuda("k1100m", 3));
            cudaAdapters.Add(new NvidiaCuda("m1000m", 5));
            cudaAdapters.Add(new NvidiaCuda("k520m", 5));
            cudaAdapters.Add(new NvidiaCuda("k610m", 3.5));
            cudaAdapters.Add(new NvidiaCuda("m600m", 5));
            cudaAdapters.Add(new NvidiaCuda("k510m", 3.5));
            cudaAdapters.Add(new NvidiaCuda("m500m", 5));
            cudaAdapters.Add(new NvidiaCuda("810", 5));
            cudaAdapters.Add(new NvidiaCuda("510", 3));
            cudaAdapters.Add(new NvidiaCuda("315", 2.1));
            cudaAdapters.Add(new NvidiaCuda("310", 2.1));
            cudaAdapters.Add(new NvidiaCuda("5400m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("5200m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("4200m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("3090", 8.6));
            cudaAdapters.Add(new NvidiaCuda("3080", 8.6));
            cudaAdapters.Add(new NvidiaCuda("3070", 8.6));
            cudaAdapters.Add(new NvidiaCuda("2080", 7.5));
            cudaAdapters.Add(new NvidiaCuda("2070", 7.5));
            cudaAdapters.Add(new NvidiaCuda("2060", 7.5));
            cudaAdapters.Add(new NvidiaCuda("titanrtx", 7.5));
            cudaAdapters.Add(new NvidiaCuda("titanv", 7));
            cudaAdapters.Add(new NvidiaCuda("titanxp", 6.1));
            cudaAdapters.Add(new NvidiaCuda("titanx", 6.1));
            cudaAdapters.Add(new NvidiaCuda("1080", 6.1));
            cudaAdapters.Add(new NvidiaCuda("1070", 6.1));
            cudaAdapters.Add(new NvidiaCuda("1060", 6.1));
            cudaAdapters.Add(new NvidiaCuda("1050", 6.1));
            cudaAdapters.Add(new NvidiaCuda("titanz", 3.5));
            cudaAdapters.Add(new NvidiaCuda("titanblack", 3.5));
            cudaAdapters.Add(new NvidiaCuda("titan", 3.5));
            cudaAdapters.Add(new NvidiaCuda("980", 5.2));
            cudaAdapters.Add(new NvidiaCuda("970", 5.2));
            cudaAdapters.Add(new NvidiaCuda("960", 5.2));
            cudaAdapters.Add(new NvidiaCuda("950", 5.2));
            cudaAdapters.Add(new NvidiaCuda("780", 3.5));
            cudaAdapters.Add(new NvidiaCuda("770", 3));
            cudaAdapters.Add(new NvidiaCuda("760", 3));
            cudaAdapters.Add(new NvidiaCuda("750", 5));
            cudaAdapters.Add(new NvidiaCuda("690", 3));
            cudaAdapters.Add(new NvidiaCuda("680", 3));
            cudaAdapters.Add(new NvidiaCuda("670", 3));
            cudaAdapters.Add(new NvidiaCuda("660", 3));
            cudaAdapters.Add(new NvidiaCuda("650", 3));
            cudaAdapters.Add(new NvidiaCuda("560", 2.1));
            cudaAdapters.Add(new NvidiaCuda("550", 2.1));
            cudaAdapters.Add(new NvidiaCuda("460", 2.1));
            cudaAdapters.Add(new NvidiaCuda("450", 2.1));
            cudaAdapters.Add(new NvidiaCuda("590", 2));
            cudaAdapters.Add(new NvidiaCuda("580", 2));
            cudaAdapters.Add(new NvidiaCuda("570", 2));
            cudaAdapters.Add(new NvidiaCuda("480", 2));
            cudaAdapters.Add(new NvidiaCuda("470", 2));
            cudaAdapters.Add(new NvidiaCuda("465", 2));
            cudaAdapters.Add(new NvidiaCuda("740", 3));
            cudaAdapters.Add(new NvidiaCuda("730", 3.5));
            cudaAdapters.Add(new NvidiaCuda("720", 3.5));
            cudaAdapters.Add(new NvidiaCuda("705", 3.5));
            cudaAdapters.Add(new NvidiaCuda("640", 3.5));
            cudaAdapters.Add(new NvidiaCuda("630", 2.1));
            cudaAdapters.Add(new NvidiaCuda("620", 2.1));
            cudaAdapters.Add(new NvidiaCuda("610", 2.1));
            cudaAdapters.Add(new NvidiaCuda("520", 2.1));
            cudaAdapters.Add(new NvidiaCuda("440", 2.1));
            cudaAdapters.Add(new NvidiaCuda("430", 2.1));
            cudaAdapters.Add(new NvidiaCuda("1080", 6.1));
            cudaAdapters.Add(new NvidiaCuda("1070", 6.1));
            cudaAdapters.Add(new NvidiaCuda("1060", 6.1));
            cudaAdapters.Add(new NvidiaCuda("980m", 5.2));
            cudaAdapters.Add(new NvidiaCuda("970m", 5.2));
            cudaAdapters.Add(new NvidiaCuda("965m", 5.2));
            cudaAdapters.Add(new NvidiaCuda("960m", 5));
            cudaAdapters.Add(new NvidiaCuda("950m", 5));
            cudaAdapters.Add(new NvidiaCuda("930m", 5));
            cudaAdapters.Add(new NvidiaCuda("920m", 3.5));
            cudaAdapters.Add(new NvidiaCuda("910m", 5.2));
            cudaAdapters.Add(new NvidiaCuda("880m", 3));
            cudaAdapters.Add(new NvidiaCuda("870m", 3));
            cudaAdapters.Add(new NvidiaCuda("860m", 5));
            cudaAdapters.Add(new NvidiaCuda("850m", 5));
            cudaAdapters.Add(new NvidiaCuda("820m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("800m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("780m", 3));
            cudaAdapters.Add(new NvidiaCuda("770m", 3));
            cudaAdapters.Add(new NvidiaCuda("765m", 3));
            cudaAdapters.Add(new NvidiaCuda("760m", 3));
            cudaAdapters.Add(new NvidiaCuda("680m", 3));
            cudaAdapters.Add(new NvidiaCuda("675mx", 3));
            cudaAdapters.Add(new NvidiaCuda("670m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("660m", 3));
            cudaAdapters.Add(new NvidiaCuda("750m", 3));
            cudaAdapters.Add(new NvidiaCuda("650m", 3));
            cudaAdapters.Add(new NvidiaCuda("745m", 3));
            cudaAdapters.Add(new NvidiaCuda("645m", 3));
            cudaAdapters.Add(new NvidiaCuda("740m", 3));
            cudaAdapters.Add(new NvidiaCuda("730m", 3));
            cudaAdapters.Add(new NvidiaCuda("640m", 3));
            cudaAdapters.Add(new NvidiaCuda("735m", 3));
            cudaAdapters.Add(new NvidiaCuda("635m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("730m", 3));
            cudaAdapters.Add(new NvidiaCuda("630m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("625m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("720m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("620m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("710m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("705m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("610m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("580m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("570m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("560m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("555m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("540m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("525m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("520mx", 2.1));
            cudaAdapters.Add(new NvidiaCuda("520m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("485m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("470m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("460m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("445m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("435m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("420m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("415m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("480m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("710m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("410m", 2.1));
            cudaAdapters.Add(new NvidiaCuda("tx2", 6.2));
            cudaAdapters.Add(new NvidiaCuda("tx1", 5.3));
            cudaAdapters.Add(new NvidiaCuda("tk1", 3.2));
            cudaAdapters.Add(new NvidiaCuda("x1", 5.3));
            cudaAdapters.Add(new NvidiaCuda("k1", 3.2));
        }
    }
}
