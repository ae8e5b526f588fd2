// Stand-in for the Hardware.Info NuGet package (not served here): reads this machine's /proc and /sys.
// Written from the program's callers, not from that package's source.
using System.Collections.Generic;

namespace Hardware.Info
{
    public interface IHardwareInfo
    {
        List<CPU> CpuList { get; }
        List<VideoController> VideoControllerList { get; }
        void RefreshCPUList(bool includePercentProcessorTime);
        void RefreshVideoControllerList();
    }
}
