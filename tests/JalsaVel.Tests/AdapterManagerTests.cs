/*
 * Checks how AdapterManager detects and judges adapters. The detection tests run Init against one
 * of two sources: this machine's /proc/cpuinfo, or a made-up folder tree named by
 * HARDWARE_INFO_ROOT with a fake nvidia-smi placed first on PATH. The rule tests fill AllAdapters
 * directly through set and then call the static checks. Every test starts with AllAdapters
 * cleared. Dispose puts back the environment, the private CUDA table and a fresh detection of this
 * machine, so later tests see real hardware.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using JalsaVel.Adapter;
using JalsaVel.Util;
using Xunit;
using static JalsaVel.Adapter.AdapterManager;
using static JalsaVel.Adapter.AdapterManager.AdapterType;

namespace JalsaVel.Tests
{
    using JalsaVel.Adapter.Model;

    public class AdapterManagerTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static;
        /// <summary>
        /// Private static CUDA table of AdapterManager, reached by reflection so CudaRules can
        /// build it and Dispose can reset it to null.
        /// </summary>
        private static readonly FieldInfo cuda = typeof(AdapterManager).GetField("cudaAdapters", Private);
        private readonly string path;

        public AdapterManagerTests()
        {
            TestEnv.Init();
            // PATH is kept because the made-up machine test puts its own bin folder in front, and
            // Dispose must restore the original value.
            path = Environment.GetEnvironmentVariable("PATH");
            AllAdapters.Clear();
        }

        // Back to this machine for other tests.
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HARDWARE_INFO_ROOT", null);
            Environment.SetEnvironmentVariable("PATH", path);
            cuda.SetValue(null, null);
            AllAdapters.Clear();
            // Init runs after HARDWARE_INFO_ROOT is cleared, so the adapter list is detected again
            // from the real root.
            Init();
        }

        private static Adapter ad(AdapterType type, long ram = 0, string name = "GPU", string driver = "0", int cores = 0, int threads = 0) =>
            new Adapter { AdapterType = type, AdapterRam = ram, Name = name, DriverVersion = driver, Cores = cores, Threads = threads };

        private static void set(params Adapter[] adapters)
        {
            AllAdapters.Clear();
            AllAdapters.AddRange(adapters);
        }

        [Fact]
        public void FindsThisMachinesCpuAndLogsIt()
        {
            var lines = File.ReadAllLines("/proc/cpuinfo");
            // Takes the first line that begins with the key, so on a file listing many processors
            // this is the first processor's value.
            string value(string key) => lines.First(l => l.StartsWith(key)).Split(':')[1].Trim();
            // Counts distinct physical id lines, and a file without any counts as one package,
            // matching detection that groups processors by physical id with 0 as the default; for
            // example, 8 cores in each of 2 packages must give 16 cores.
            var packages = Math.Max(1, lines.Where(l => l.StartsWith("physical id")).Distinct().Count());

            Init();
            // The log length is taken before logging, so the Contains check below searches only
            // text written by LogSupportedAdapters.
            var before = File.ReadAllText(Constants.LogFile).Length;
            LogSupportedAdapters();

            Assert.Equal(value("model name"), AllAdapters[0].Name);
            Assert.Equal(lines.Count(l => l.StartsWith("processor")), GetCpuThreads());
            Assert.Equal(int.Parse(value("cpu cores")) * packages, GetCpuCores());
            Assert.Contains($"\"name\":\"{value("model name")}\"", File.ReadAllText(Constants.LogFile).Substring(before));
        }

        [Fact]
        public void FindsNvidiaAndAmdCardsOfAMadeUpMachine()
        {
            var root = Directory.CreateTempSubdirectory().FullName;
            void write(string file, string text)
            {
                var f = new FileInfo(Path.Combine(root, file));
                f.Directory.Create();
                File.WriteAllText(f.FullName, text);
            }
            var nv = "sys/bus/pci/devices/nv/";
            var amdDev = "sys/bus/pci/devices/amd/";
            // A single processor with no physical id or cpu cores gives one CPU package whose core
            // count falls back to its one thread.
            write("proc/cpuinfo", "processor\t: 0\nmodel name\t: Made-up CPU\n");
            // Both PCI devices have a class starting with 0x03, so both are read as display
            // devices; only the amd one has a label and a driver link.
            write(nv + "class", "0x030000");
            write(nv + "vendor", "0x10de");
            write(amdDev + "class", "0x030000");
            write(amdDev + "vendor", "0x1002");
            write(amdDev + "label", "Radeon RX 6800");
            // The driver link ends in amdgpu, and there is no module link under it, so that last
            // path part names the module folder; the version is then read from
            // sys/module/amdgpu/version, giving 6.1.0.
            Directory.CreateSymbolicLink(Path.Combine(root, amdDev + "driver"), "../../../bus/pci/drivers/amdgpu");
            write("sys/module/amdgpu/version", "6.1.0");
            // This script prints two comma-separated lines of name, memory and driver version;
            // PATH below puts its folder first, so Init runs it.
            write("bin/nvidia-smi", "#!/bin/sh\necho 'RTX 3080, 10240, 535.104.05\nGTX 1050, 2048, 535.104.05'");
            File.SetUnixFileMode(Path.Combine(root, "bin/nvidia-smi"), (UnixFileMode)0x1ED);
            // Hardware reading now uses this tree in place of /.
            Environment.SetEnvironmentVariable("HARDWARE_INFO_ROOT", root);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "bin") + ":" + path);

            Init();

            // The Nvidia adapters must be exactly the two script lines, in order, so the unlabeled
            // nv PCI device adds no Nvidia entry of its own.
            Assert.Equal(new[] { "RTX 3080 10240 535.104.05", "GTX 1050 2048 535.104.05" },
                AllAdapters.Where(a => a.AdapterType == Nvidia).Select(a => $"{a.Name} {a.AdapterRam} {a.DriverVersion}"));
            var amd = Assert.Single(AllAdapters, a => a.AdapterType == Amd);
            Assert.Equal(("Radeon RX 6800", "6.1.0"), (amd.Name, amd.DriverVersion));
        }

        [Fact]
        public void CudaRules()
        {
            var a100 = ad(Nvidia, 40960, "NVIDIA A100");
            var gtx1050 = ad(Nvidia, 2048, "GeForce GTX 1050");
            // The table is only built on the Windows path.
            Assert.False(IsCudaCompatible(a100, 7.5));
            // An empty collection of the field's own type is set first, and the private
            // prepareCudaDevices is then invoked by reflection.
            cuda.SetValue(null, Activator.CreateInstance(cuda.FieldType));
            typeof(AdapterManager).GetMethod("prepareCudaDevices", Private).Invoke(null, null);

            Assert.True(IsCudaCompatible(a100, 7.5));
            Assert.False(IsCudaCompatible(gtx1050, 7));
            // Ready by compute version or over 6000 MB; at 6000 MB neither ready nor not ready.
            Assert.True(IsCuda11Ready(gtx1050));
            Assert.True(IsCuda11Ready(ad(Nvidia, 8192)));
            var edge = ad(Nvidia, 6000);
            Assert.False(IsCuda11Ready(edge) || IsNotCuda11Ready(edge));
        }

        [Fact]
        public void AdapterListRules()
        {
            // Windows driver numbers keep their last five digits: 27.21.14.5638 is 456.38.
            set(ad(Nvidia, 2048, driver: "27.21.14.5638"));
            Assert.True(IsCuda11NvidiaDriverOk());
            // 2048 MB counts as at most 2 GB, but 3072 below does not; the 3072 card is the one
            // counted as high performance.
            Assert.True(IsNvidiaLessThanOrEqual2gbAvailable());
            Assert.False(IsHighPerformance());

            set(ad(Nvidia, 3072, driver: "411.00"));
            // Driver 411.00 passes the general Nvidia check but not the CUDA 11 check, while
            // 456.38 above passes CUDA 11.
            Assert.True(IsNvidiaDriverOk());
            Assert.False(IsCuda11NvidiaDriverOk());
            Assert.False(IsNvidiaLessThanOrEqual2gbAvailable());
            Assert.True(IsHighPerformance());

            set(ad(Cpu, cores: 8, threads: 16));
            // Worked cases: 8 cores with 16 threads give 8, 2 with 2 give 1, and 6 with 6 give 3,
            // so here equal cores and threads yield half the count.
            Assert.Equal(8, GetOptimalCpuThreads());
            set(ad(Cpu, cores: 2, threads: 2));
            Assert.Equal(1, GetOptimalCpuThreads());
            set(ad(Cpu, cores: 6, threads: 6));
            Assert.Equal(3, GetOptimalCpuThreads());
        }
    }
}
